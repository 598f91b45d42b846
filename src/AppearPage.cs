/*
 * Switches the character screen between its main panel and the dance panel. playDance starts a
 * director scene by message and shows the dance panel. The break button fades the MaskManager
 * overlay in, and the mask then calls danceEnd, which restores the pose, camera, music, props and
 * height slider and fades the overlay out.
 */
using UnityEngine;
using Shovel;
using UnityEngine.UI;
using DG.Tweening;
using com.ootii.Messages;

public class AppearPage : MonoBehaviour
{
    public GameObject m_gui;//总界面
    public GameObject m_danceGUI;
    /// <summary>
    /// Set by the first instance to wake; later instances leave it untouched.
    /// </summary>
    public static AppearPage _instance = null;
    public UISlider m_hegSlider;//角色高度
    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    void OnDestroy()
    {
        if (_instance != null)
        {
            // Clears the shared reference whenever one is set, so later calls through
            // AppearPage._instance see null.
            GameObject.Destroy(this.gameObject);
            _instance = null;
        }
    }

    void click(GameObject obj)
    {
        if (obj.name == "bt_ar")
        {
            m_gui.SetActive(false);
        }
        else if (obj.name == "bt_break")
        {
            // The mask resolves danceEnd by this name and runs it once its fade-in completes, so
            // the scene is reset behind an opaque overlay.
            EventDelegate target = new EventDelegate();
            target.target = this;
            target.methodName = "danceEnd";
            MaskManager._instance.maskIn(target);
        }
        else if (obj.name == "bt_FBAD")
        {
            ShopManager._instance.Primaryclothing(gameObject);
        }
        else if (obj.name == "bt_Attention")
        {
            Application.OpenURL(game_data._instance.m_AttentionURL);
        }

        // Posted after every click, including names that match no branch.
        s_message _msg = new s_message();
        _msg.m_type = "Click_Any_Button";
        cmessage_center._instance.add_message(_msg);
    }

    public void playDance(string sDirector)
    {
        // Only the first two comma-separated parts are used. With fewer than two, no message is
        // posted, but the panels still swap.
        string[] directors = sDirector.Split(',');

        s_message message = new s_message();
        if (directors.Length > 1)
        {
            message.m_type = "play_director";
            message.m_string.Add(directors[0]);
            message.m_string.Add(directors[1]);
            cmessage_center._instance.add_message(message);
        }

        m_gui.SetActive(false);
        m_danceGUI.SetActive(true);
    }

    public void danceEnd()
    {
        director._instance.girl01PlayStandby();
		CharacterCameraCtrl._instance.resetCam ();

        m_danceGUI.SetActive(false);
        m_gui.SetActive(true);
        director._instance.stopMusic();
        director._instance.hide_object("Pole");

        director._instance.hide_object("ChairDance_chair");

        m_hegSlider.value = 0.85f;

        MaskManager._instance.maskOut();
    }
}
