/*
 * Shows a confirmation dialog for buying one item, or reuses the same widgets for a prompt opened
 * by Primaryclothing. openDialog and openBackpackDialog fill the labels from localized text and
 * the item, store the item and an optional call target, and clear is_Primaryclothing.
 * Primaryclothing sets that flag and prepares a message of type "FacebookAds" instead. click reads
 * the flag: "ok" either buys the stored item through ShopManager or posts the prepared message to
 * cmessage_center, and "no" reactivates the call target. Every click hides the dialog and clears
 * the stored item, so an open call must come before the next click.
 */
using System;
using UnityEngine;

public class buy_dialog_box : MonoBehaviour
{
    /// <summary>
    /// Set true only by Primaryclothing and false by both open methods; click reads it to choose
    /// what ok does.
    /// </summary>
    private bool is_Primaryclothing;
    public UILabel m_des;
    public UILabel m_des_2;
    public UILabel m_hade_1;
    public UILabel m_outline;
    public UILabel m_explain;
    public UITexture m_icon;
    public UILabel m_Ok_Button;
    public UILabel m_No_Button;
    private s_t_item m_targetItem;
    /// <summary>
    /// Each open replaces this only when a non-null target is passed, so an open without one keeps
    /// the target from an earlier open.
    /// </summary>
    private GameObject m_callTarget;
    private s_message m_ok_message;
    private string m_text_3 = string.Empty;

    /// <summary>
    /// Buttons are told apart by object name. A click on any other object still reaches the hide
    /// and clear steps at the end.
    /// </summary>
    private void click(GameObject obj)
    {
        if (obj.transform.name == "ok")
        {
            // Purchase goes through ShopManager with the stored call target. A dialog opened by
            // Primaryclothing holds no item: its ok sends the prepared message instead.
            if (this.is_Primaryclothing)
            {
                cmessage_center._instance.add_message(this.m_ok_message);
            }
            else
            {
                ShopManager._instance.buyItem(this.m_targetItem, false, this.m_callTarget, null);
            }
        }
        else if (obj.transform.name == "no")
        {
            if (this.m_callTarget != null)
            {
                this.m_callTarget.SetActive(true);
            }
        }
        base.gameObject.SetActive(false);
        this.m_targetItem = null;
    }

    /// <summary>
    /// The dialog is switched off first and on again only after every label, icon and collider is
    /// set, so it never shows half-filled content.
    /// </summary>
    public void openDialog(s_t_item item, GameObject callTarget = null, bool isCollider = true)
    {
        sys._instance.play_sound("sound/Others/Page Jump-2");
        this.is_Primaryclothing = false;
        base.gameObject.SetActive(false);
        this.m_targetItem = item;
        if (callTarget != null)
        {
            this.m_callTarget = callTarget;
        }
        this.m_hade_1.text = game_data._instance.get_t_language("button1_shopping");
        this.m_text_3 = game_data._instance.get_t_language("pay_list1");
        this.m_Ok_Button.text = game_data._instance.get_t_language("button1_shopping02");
        this.m_No_Button.text = game_data._instance.get_t_language("button_confirm09");
        this.m_des.text = game_data._instance.get_t_language("icon_gift_ui11").Replace("{0}", item.name);
        Debug.Log(game_data._instance.get_explain_language("" + item.text));
        this.m_des_2.text = game_data._instance.get_explain_language("" + item.text);
        this.m_icon.mainTexture = Resources.Load("ui/icon/" + item.icon) as Texture;
        // Each open switches the button colliders on or off as isCollider asks.
        this.m_Ok_Button.transform.parent.GetComponent<BoxCollider>().enabled = isCollider;
        this.m_No_Button.transform.parent.GetComponent<BoxCollider>().enabled = isCollider;
        this.m_des_2.overflowMethod = UILabel.Overflow.ResizeFreely;
        base.gameObject.SetActive(true);
    }

    /// <summary>
    /// Unlike openDialog, this fills "{n}" in a different text and looks up the explanation by
    /// item.id. It leaves the icon, the colliders and the overflow setting as an earlier open left
    /// them.
    /// </summary>
    public void openBackpackDialog(s_t_item item, GameObject callTarget = null)
    {
        sys._instance.play_sound("sound/Others/Page Jump-2");
        this.is_Primaryclothing = false;
        this.m_targetItem = item;
        if (callTarget != null)
        {
            this.m_callTarget = callTarget;
        }
        this.m_hade_1.text = game_data._instance.get_t_language("button1_shopping");
        this.m_text_3 = game_data._instance.get_t_language("pay_list1");
        this.m_Ok_Button.text = game_data._instance.get_t_language("button1_shopping02");
        this.m_No_Button.text = game_data._instance.get_t_language("button_confirm09");
        this.m_des.text = game_data._instance.get_t_language("label_confirmTobuy").Replace("{n}", item.name);
        Debug.Log(game_data._instance.get_explain_language("" + item.id));
        this.m_des_2.text = game_data._instance.get_explain_language("" + item.id);
        // Switching off and then on makes the dialog go through its disable and enable steps even
        // if it was already showing.
        base.gameObject.SetActive(false);
        base.gameObject.SetActive(true);
    }

    private void Start()
    {
        this.m_text_3 = game_data._instance.get_t_language("pay_list1");
    }

    /// <summary>
    /// The dialog is activated before its labels change. m_des, the icon and m_targetItem keep
    /// whatever an earlier open set.
    /// </summary>
    public void Primaryclothing(GameObject callTarget = null)
    {
        sys._instance.play_sound("sound/Others/Page Jump-2");
        base.gameObject.SetActive(false);
        base.gameObject.SetActive(true);
        if (callTarget != null)
        {
            this.m_callTarget = callTarget;
        }
        this.is_Primaryclothing = true;
        this.m_hade_1.text = game_data._instance.get_t_language("button_know04");
        this.m_des_2.text = game_data._instance.get_t_language("facebook_01");
        this.m_Ok_Button.text = game_data._instance.get_t_language("button_know02");
        this.m_No_Button.text = game_data._instance.get_t_language("button_know03");
        // A new message is built on each call with only m_type set; click posts it when ok is
        // pressed.
        this.m_ok_message = new s_message();
        this.m_ok_message.m_type = "FacebookAds";
        Debug.Log("Primary_clothing");
    }
}
