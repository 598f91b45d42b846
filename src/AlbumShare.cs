/*
 * Drives a photo popup. Enabling it slides and fades in bt_share and bt_seve, then plays a page
 * sound 0.2 seconds later. Each ShowAlbumMessage overload activates the panel and fills m_photo
 * and the localized m_data text, plus m_lock or a diamond reward line depending on the overload.
 * Closing empties the photo, forces a collection and asks Album_gui to re-init.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Events;

public class AlbumShare : MonoBehaviour
{
    public UITexture m_photo;
    public UILabel m_data;
    public UILabel m_reward;
    public GameObject BackDock;
    public GameObject bt_share; 
    public GameObject bt_seve;
    public GameObject m_lock;

    private void OnEnable()
    {
        sys._instance.add_pos_anim(bt_share, 0.5f, new Vector3(100, 0), 0.05f);
        sys._instance.add_alpha_anim(bt_share, 0.5f, 0.1f, 1f, 0);
        sys._instance.add_pos_anim(bt_seve, 0.5f, new Vector3(100, 0), 0.05f);
        sys._instance.add_alpha_anim(bt_seve, 0.5f, 0.1f, 1f, 0);
        // The sound is deferred through a coroutine on this component, so hiding the panel within
        // 0.2 seconds cancels it.
        StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f, new UnityAction(delegate
        {
            sys._instance.play_sound("sound/Others/Page Jump-1");
        })));
    }
     void click(GameObject obj)
    {
        // Buttons are matched by GameObject name, so a renamed button falls through every branch.
        if (obj.name == "close")
        {
            gameObject.SetActive(false);
            // The photo is cleared before the forced collection, so this panel keeps no reference
            // to it.
            m_photo.mainTexture =  null;
            System.GC.Collect();
            if (Album_gui._instance)
            {
                Album_gui._instance.InitY();
            }
        }
        else if (obj.name == "bt_share")
        {
            BackDock.SetActive(true);
            obj.SetActive(false);
            // bt_seve is looked up by child name here rather than through the field.
            transform.Find("bt_seve").gameObject.SetActive(false);
        }
        else if (obj.name == "bt_seve")
        {
            obj.SetActive(false);
            transform.Find("bt_share").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// m_lock is left in whatever state the last call set.
    /// </summary>
    public void ShowAlbumMessage(Texture tx, string lan)
    {
        gameObject.SetActive(true);
        m_photo.mainTexture = tx;
        tx = null;
        m_data.text = game_data._instance.get_t_language(lan);
        m_reward.text = string.Empty;
    }

    public void ShowAlbumMessage(Texture tx, string lan,bool isLock)
    {
        gameObject.SetActive(true);
        m_photo.mainTexture = tx;
        tx = null;
        m_data.text = game_data._instance.get_t_language(lan);
        m_lock.SetActive(isLock);
        m_reward.text = string.Empty;
    }
    /// <summary>
    /// Returns true only when the reward is granted, which needs the training page's m_gui active
    /// in the hierarchy and the pref equal to 4. With key 12 and value_3 of 5, the reward line
    /// shows 5 and five diamonds are added. collection12 is set to 1 and collection12_time to the
    /// current DaysOfGameOperation.
    /// </summary>
    public bool ShowAlbumMessage(s_t_value data)
    {
        if (TrainMainPage._instance.m_gui.activeInHierarchy &&  PlayerPrefs.GetInt("NewTrainGameInitValue") == 4)
        {
            m_lock.SetActive(false);
            gameObject.SetActive(true);
            m_photo.mainTexture =(Resources.Load("album/" + data.key) as Texture);
            m_data.text = game_data._instance.get_t_language(data.value_1);
            m_reward.text = string.Format(game_data._instance.get_t_language("time_icon06") , data.value_3.ToString());
            game_player._instance.add_dia(data.value_3);
            TrainMainPage._instance.UpdateDia();
            string name = "collection" + data.key;
            PlayerPrefs.SetInt(name, 1);
            PlayerPrefs.SetInt(name+"_time", PlayerPrefs.GetInt("DaysOfGameOperation"));
            return true;
        }
        else
        {
            // Nothing is shown on this path. Once the level exceeds 3 the pref becomes 4, so only
            // a later call can pass the check above.
            if(TrainMainPage._instance && TrainMainPage._instance.GetNowLevel() >3)
            {
                PlayerPrefs.SetInt("NewTrainGameInitValue", 4);
            }
            return false;
        }
    }

    /// <summary>
    /// Loads an image file from disk. LoadImage resizes the texture to the image, so the widget
    /// size only seeds it.
    /// </summary>
    public void ShowAlbumMessage(string path)
    {
        gameObject.SetActive(true);
        Texture2D tex = new Texture2D(m_photo.width,m_photo.height);
        tex.LoadImage(getImageByte(path));
        m_photo.mainTexture = tex;
        tex = null;
    }

    private static byte[] getImageByte(string imagePath)
    {
        FileStream files = new FileStream(imagePath, FileMode.Open);
        byte[] imgByte = new byte[files.Length];
        files.Read(imgByte, 0, imgByte.Length);
        files.Close();
        return imgByte;
    }
}
