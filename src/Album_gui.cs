/*
 * Builds the collection grid each time the object is enabled. It reads the album table and lays
 * out row slots sized to the screen width. It then creates an AlbumShow tile only for entries
 * whose "collection" key exists in PlayerPrefs, packing those tiles into consecutive slots.
 * Finally it sets a progress bar and a percentage for collected against total and plays a page
 * sound. OnDisable removes the tiles, so each enable starts from an empty root.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Stores;
using System.IO;
using System;

/// <summary>
/// Pairs a file path with a texture loaded for it.
/// </summary>
internal class PhotoData
{

	public string path;
	public Texture2D Tex;

	public PhotoData (string path, Texture2D Tex)
	{
		this.path = path;
		this.Tex = Tex;
	}
}

public class Album_gui : MonoBehaviour
{
    #region Version 2.0
    public GameObject m_pack_res;
	public GameObject m_root;
    public AlbumShare m_albumShaer;
	private int m_HmaxCount;
	public GameObject m_drag_view;

    private int texIndex;
    private Vector2 m_photoSize;

    public static Album_gui _instance;
	public GameObject m_schedule;
	public GameObject m_scheduleNum;
    private int rootY;
    private float pos;
    private bool isUpdate;

    private delegate void UpdatePhotoGui(float Pos);
    private event UpdatePhotoGui UpdatePhotoEvent;
	private List<Vector3> m_pos = new List<Vector3> ();
	public float m_offsetX = 143;


	void Awake ()
	{
        _instance = this;

    }

	void OnEnable ()
	{
        show_type ();
	}

	void OnDisable ()
	{
		// Clears the tiles that show_type built, then forces a garbage collection.
		sys._instance.remove_child (m_root);
		GC.Collect ();
	}

	void OnDestroy ()
	{
		filePaths.Clear ();
	}

	void OnClick (GameObject obj)
	{
	}


	void LoadPhotoDateList ()
	{
	}

	private List<string> filePaths = new List<string> ();
	private Queue<PhotoData> allTex2d = new Queue<PhotoData> ();

	/// <summary>
	/// Appends files whose names start with "Girl" from a per-platform folder to filePaths, without
	/// clearing the list first. On Android a missing folder adds nothing, and platforms other than
	/// the three listed add nothing.
	/// </summary>
	void LoadPhotoPath ()
	{
		string searchPatten = "Girl*";
		if (Application.platform == RuntimePlatform.Android) {
			//如果是Android平台，path = /sdcard/DCIM/Girl,其中Girl是自己定义的文件夹
			string path = "/sdcard/DCIM/Girl";
			if (!Directory.Exists (path)) {
				return;
			}

			string[] tempPath = Directory.GetFiles (path, searchPatten);
      
			for (int i = 0; i < tempPath.Length; i++) {
				filePaths.Add (tempPath [i]);
			}
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			string path = Application.persistentDataPath;
			string[] tempPath = Directory.GetFiles (path, searchPatten);
      
			for (int i = 0; i < tempPath.Length; i++) {
				filePaths.Add (tempPath [i]);
			}
		} else if (Application.platform == RuntimePlatform.WindowsEditor) {
			
			string path = Application.dataPath + "/../";
			string[] tempPath = Directory.GetFiles (path, searchPatten);
      
			for (int i = 0; i < tempPath.Length; i++) {
				filePaths.Add (tempPath [i]);
			}
		}
	}

	void Start ()
	{
        float wid =sys._instance.m_phoneViewWid;
		float hight = 834.24f;
        m_root.GetComponent<UIPanel>().SetRect(0, hight*-0.5f, wid, hight);
	}

	private void init ()
	{

		float wid = sys._instance.m_phoneViewWid;
		m_photoSize.x = wid / 5;

        m_photoSize.y = sys._instance.m_phoneViewHegith/5;
		// A width of 480 or less takes the narrow branch. Both branches set rootY to -20 and the
		// same clip offset and differ only in the root's x position.
		if (wid / 960f <= 0.5f) {
            rootY = -20;
			m_root.transform.localPosition = new Vector3 (-((wid - 20) / 2), -20, 0);
			m_root.GetComponent<UIPanel> ().clipOffset = new Vector2 ((wid - 20) * 0.5f, 0);
		} else {
            rootY = -20;
            m_root.transform.localPosition = new Vector3 (-(wid / 2) + 18, -20, 0);
			m_root.GetComponent<UIPanel> ().clipOffset = new Vector2 ((wid - 20) * 0.5f, 0);
		}
		m_drag_view.transform.localPosition = new Vector3 (-((wid - 20) / 2), m_root.transform.localPosition.y, 0);

		int drag_wdi = (int)(wid - 20);
		int drag_hight = 50 * 16 + 35;
		m_drag_view.GetComponent<UISprite> ().width = drag_wdi;
		m_drag_view.GetComponent<UISprite> ().height = drag_hight;
		m_drag_view.GetComponent<BoxCollider> ().size = drag_wdi * Vector2.right + drag_hight * Vector2.up;
		// This uses integer division, so a height of 835 gives a centre y of -417 and the collider
		// hangs below the view's top edge.
		m_drag_view.GetComponent<BoxCollider> ().center = drag_wdi / 2 * Vector2.right + drag_hight / -2 * Vector2.up;

		// Width 620 gives 620/145 = 4 columns, spaced 145 + (620 - 572)/4 = 157 apart, with the
		// integer remainder spread over the columns.
		m_HmaxCount = drag_wdi / 145;
		m_offsetX = 145 + (drag_wdi - m_HmaxCount * 143) / m_HmaxCount;
	}

    /// <summary>
    /// Repeats the photo size and root placement of init without touching the drag view or the
    /// column layout.
    /// </summary>
    public void InitY()
    {
        float wid = sys._instance.m_phoneViewWid;
        m_photoSize.x = wid / 5;

        m_photoSize.y = sys._instance.m_phoneViewHegith/5;
        if (wid / 960f <= 0.5f)
        {
            rootY = -20;
            m_root.transform.localPosition = new Vector3(-((wid - 20) / 2), -20, 0);
            m_root.GetComponent<UIPanel>().clipOffset = new Vector2((wid - 20) * 0.5f, 0);
        }
        else
        {
            rootY = -20;
            m_root.transform.localPosition = new Vector3(-(wid / 2) + 18, -20, 0);
            m_root.GetComponent<UIPanel>().clipOffset = new Vector2((wid - 20) * 0.5f, 0);
        }
    }

	public void show_type ()
	{
		// Stops any running spring motion so it does not move the root away from where init places
		// it.
		if (m_root.GetComponent <SpringPanel> () != null) {
			m_root.GetComponent<SpringPanel> ().enabled = false;
		}

        UpdatePhotoEvent = null;
		// Must run before the slot loop, because it sets m_HmaxCount and m_offsetX.
		init ();

		int temp_i = 0;
		m_pos.Clear ();
		List<s_t_value> temp_collect = game_data._instance.get_t_Album ();
		int temp_row = 0;

	
		// Fills whole rows: 10 entries at 4 per row make 12 slots in 3 rows at y -30, -275 and
		// -520, so every collected tile has a slot.
		for (int j = 0; j < temp_collect.Count;) {

			for (int k = 0; k < m_HmaxCount; k++) {
				m_pos.Add (new Vector3 (m_offsetX * k, -245 * temp_row - 30, 0));
				j++;
			}
			temp_row++;
		}
       
        for (int i = 0; i < temp_collect.Count; i++)
        {
            string temp_key = "collection" + temp_collect[i].key;
			if (PlayerPrefs.HasKey (temp_key)) {
				GameObject photoShow=  Instantiate (m_pack_res);
				photoShow.transform.name = temp_collect [i].id.ToString ();
				photoShow.transform.parent = m_root.transform;
				photoShow.transform.localPosition = m_pos[temp_i];
				photoShow.transform.localScale = new Vector3 (1f, 1f, 1f);
				photoShow.transform.localEulerAngles = new Vector3 (0, 0, 0);
				photoShow.SetActive (true);
                photoShow.transform.GetComponent<AlbumShow>().InitData(temp_collect[i],m_photoSize);

				// Only tiles in the first four rows animate in, each delayed by 0.1 s per index.
				int temp_addY = temp_i / m_HmaxCount;
                if (temp_addY < 4)
                { 
                    sys._instance.add_pos_anim(photoShow, 0.6f, new Vector3(0, 100, 0), temp_i * 0.1f);
                    sys._instance.add_alpha_anim(photoShow, 0.6f, 0.0f, 1.0f, temp_i * 0.1f);
                }

				temp_i++;
			}
		}

		Resources.UnloadUnusedAssets ();
		// Collected fraction: 3 of 10 gives 30% of the parent bar width and the label "30%".
		m_schedule.GetComponent<UISprite>().width= (int)(m_schedule.transform.parent.GetComponent<UISprite>().width * ((float)temp_i / temp_collect.Count));
		m_scheduleNum.GetComponent<UILabel> ().text = Mathf.RoundToInt ((float)temp_i / temp_collect.Count*100)+"%";
		StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f,delegate(){sys._instance.play_sound ("sound/Others/Page Jump-1");}));
        // Records the root's starting y and marks the list ready.
        pos = m_root.transform.localPosition.y;
        isUpdate = true;
    }
    #endregion
}
