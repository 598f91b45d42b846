/*
 * Shows one album tile with a thumbnail, a caption and a lock mask. A tile is set up either from a
 * photo file path or from an album table row. For a file path, the caption comes from the file
 * name and ShowPhotoGui loads the bytes as the list scrolls. For a table row, the unlock state
 * comes from PlayerPrefs. A click passes the current texture, the row value and the mask state to
 * the shared album panel.
 */
using UnityEngine;
using System.IO;

public class AlbumShow : MonoBehaviour
{
	public UITexture m_photo;
	public UILabel m_time;
	public GameObject m_Mask;

	private string m_photoPath;
	private Vector3 pos;
	private Vector2 m_photoSize;
	private int viveHeight;
    private Texture2D tx;
    private string m_value;

    void Start ()
	{
		// Cached as an int; ShowPhotoGui compares scroll positions against it.
		viveHeight = (int)sys._instance.m_phoneViewHegith;
	}

	void click (GameObject obj)
	{
        HoldingPageManager._instance.m_albumShaer.ShowAlbumMessage(m_photo.mainTexture, m_value, m_Mask.activeSelf);
	}

	public void InitData (string path, Vector3 pos, Vector2 photoSize)
	{
		this.pos = pos;
		m_photoPath = path;

		// The caption is the text between the first and second underscores, with dashes turned
		// into slashes; for example "Girl_a-b-c_d" gives "a/b/c".
		path = path.Substring (path.IndexOf ('_') + 1);
		path = path.Replace ('-', '/');
		m_time.text = path.Split ('_') [0];

		// Keeps the widget width and sets the height from the photo's aspect: width 200 with size
		// (100,150) gives height 300.
		m_photo.height = (int)(m_photo.width * (photoSize.y / photoSize.x));
		m_photoSize = photoSize;

		tx = new Texture2D ((int)m_photoSize.x, (int)m_photoSize.y);
    }

    public void InitData(s_t_value data, Vector2 photoSize)
    {
        m_photo.height = (int)(m_photo.width * (photoSize.y / photoSize.x));
        m_photoSize = photoSize;

        string temp_key = "collection" + data.key;
        if (PlayerPrefs.HasKey(temp_key))
        {
            m_value = string.Empty;
            m_Mask.SetActive(false);
            // When unlocked, the int stored under the key plus "_time" is turned into a game date
            // for the caption.
            m_time.text = ManagerCtrl._instance.GetGameDate(PlayerPrefs.GetInt(temp_key + "_time")).ToString("yyyy/MM/dd");
        }
        else
        {
            m_value = data.value_0;
            m_Mask.SetActive(true);
            m_time.text = game_data._instance.get_t_language("label_confirmToUnlock02");
        }
        Texture icon_tp = Resources.Load("album/" + data.key) as Texture;
        m_photo.mainTexture = icon_tp;
    }
    public void ShowPhotoGui(float PosY)
    {
        // The tile counts as visible when both tests pass; for example viveHeight 1000, pos.y -500
        // and PosY -200 give -1200 < -500 and -200 > -800.
        if (PosY - viveHeight < pos.y && PosY > pos.y - 300)
        {
            byte[] tempByte = getImageByte(m_photoPath);
            // A texture dropped on scrolling out is made again on scrolling back in.
            if (tx == null)
            {
                tx = new Texture2D((int)m_photoSize.x, (int)m_photoSize.y);
            }
            tx.LoadImage(tempByte);
            m_photo.mainTexture = tx;
            tempByte = null;
        }
        else
        {
            m_photo.mainTexture = null;
            Destroy(tx);
        }
    }


    private static byte[] getImageByte(string imagePath)
	{
		FileStream files = new FileStream (imagePath, FileMode.Open);
		byte[] imgByte = new byte[files.Length];
		files.Read (imgByte, 0, imgByte.Length);
		files.Close ();
		return imgByte;
	}
}
