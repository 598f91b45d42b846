/*
 * Switches among five holding sub-panels and a buy dialog. The first Awake claims the static
 * _instance. OpenHoldingPopup hides the caller, closes every sub-panel, shows one and records it
 * in now_Open_gui. openDialog hides that panel while buy_gui is up, and the closeBuyBox button
 * restores it. click turns a cell's parent name into an id, tries the item table and then the
 * compose table, and opens the dialog with the cell's lock flag.
 */
using UnityEngine;


public class HoldingPageManager : MonoBehaviour
{
    public GameObject select_gui;
    public GameObject memories_gui;
    public GameObject album_gui;
    public GameObject showroom_gui;
    public AlbumShare m_albumShaer;
    public GameObject gift_gui;
    public GameObject buy_gui;
    /// <summary>
    /// current_gui is the last caller hidden by OpenHoldingPopup. now_Open_gui is the panel to
    /// bring back when buy_gui closes.
    /// </summary>
    GameObject current_gui;
    GameObject now_Open_gui;

    public static HoldingPageManager _instance;

    void Awake()
    {
        if (_instance != null)
        {
            // Destroy(this) removes only this component from a duplicate; its GameObject stays.
            Destroy(this);
            return;
        }

        _instance = this;
    }

    /// <summary>
    /// Always returns select_gui, whichever panel opened. An unmatched PopupType still hides
    /// currentGui but leaves the panels and now_Open_gui as they were.
    /// </summary>
    public GameObject OpenHoldingPopup(HoldingPopup PopupType, GameObject currentGui = null)
    {
        if (currentGui != null)
        {
            current_gui = currentGui;
            current_gui.SetActive(false);
        }
        switch (PopupType)
        {
            case HoldingPopup.select:
                CloseAllGui();
                select_gui.SetActive(true);
                now_Open_gui = select_gui;
                break;
            case HoldingPopup.memories:
                CloseAllGui();
                memories_gui.SetActive(true);
                now_Open_gui = memories_gui;
                break;
            case HoldingPopup.album:
                CloseAllGui();
                album_gui.SetActive(true);
                now_Open_gui = album_gui;
                break;
            case HoldingPopup.showroom:
                CloseAllGui();
                showroom_gui.SetActive(true);
                now_Open_gui = showroom_gui;
                break;
            case HoldingPopup.gift:
                CloseAllGui();
                gift_gui.SetActive(true);
                now_Open_gui = gift_gui;
                break;
            default:
                break;
        }

        return select_gui.gameObject;
    }

    /// <summary>
    /// buy_gui is not in this list, so switching panels leaves an open dialog showing.
    /// </summary>
    public void CloseAllGui()
    {
        select_gui.SetActive(false);
        memories_gui.SetActive(false);
        album_gui.SetActive(false);
        showroom_gui.SetActive(false);
        gift_gui.SetActive(false);
    }

    void click(GameObject obj)
    {
        if (obj.transform.name == "close")
        {
            // No caller is passed, so current_gui keeps its earlier value.
            OpenHoldingPopup(HoldingPopup.select);
            return;
        }
        if(obj.transform.name == "closeBuyBox")
        {
            buy_gui.SetActive(false);
            if (now_Open_gui != null)
            {
                now_Open_gui.SetActive(true);
            }
            return;
        }
        if (obj.transform.name == "closeHolding")
        {
            // Leaving restores the training page's m_gui, while buy_gui keeps its current state.
            CloseAllGui();
            TrainMainPage._instance.m_gui.SetActive(true);
            return;
        }

        // Any other name is taken as an item cell, and the parent's name must parse as an int or
        // int.Parse throws. A parent named 1003 tries get_t_item(1003) first, then
        // get_t_compose(1003).
        s_t_item item = game_data._instance.get_t_item(int.Parse(obj.transform.parent.name));
        if (item == null)
        {
           s_t_compose t_compose= game_data._instance.get_t_compose(int.Parse(obj.transform.parent.name));
            if(t_compose!=null)
            {
                // The compose entry is wrapped as an item. icon is the id as text, text holds the
                // key for the explanation lookup, and value_2 holds the localized luckType shown
                // on a locked dialog.
                item = new s_t_item();
                item.id = t_compose.id;
                item.icon = t_compose.id.ToString();
                item.text= t_compose.key;
                item.name = game_data._instance.get_t_language(t_compose.key);
                item.value_2= game_data._instance.get_t_language(t_compose.luckType);
                // An id found in neither table opens nothing.
                openDialog(item, obj.transform.parent.GetComponent<pack_res>().m_isLock);
            }
            
        }
        else
        {
            openDialog(item, obj.transform.parent.GetComponent<pack_res>().m_isLock);
        }

    }

    void select(GameObject obj)
    {
        if (obj.name == "select")
        {
            // m_OpenGui receives select_gui in every branch, since that is all OpenHoldingPopup
            // returns.
            TrainMainPage._instance.m_OpenGui = OpenHoldingPopup(HoldingPopup.select, obj);
        }
        else
       if (obj.name == "memories_gui")
        {
            TrainMainPage._instance.m_OpenGui = OpenHoldingPopup(HoldingPopup.memories, obj);
        }
        else
       if (obj.name == "album_gui")
        {
            TrainMainPage._instance.m_OpenGui = OpenHoldingPopup(HoldingPopup.album, obj);
        }
        else
       if (obj.name == "gift_gui")
        {
            // The gift button lies outside the rebuilt list: the panel it lies on is hidden, not
            // the button.
            TrainMainPage._instance.m_OpenGui = OpenHoldingPopup(HoldingPopup.gift, select_gui);
        }
        else
       if (obj.name == "showroom_gui")
        {
            TrainMainPage._instance.m_OpenGui = OpenHoldingPopup(HoldingPopup.showroom, obj);
        }
    }


    /// <summary>
    /// buy_gui is filled while hidden and shown only at the end. A locked item shows the unlock
    /// prompt in des and des_2, item.value_2 on the lock label and the Lock icon. An unlocked item
    /// keeps item.name in des, resets the lock sprite, hides lockl and loads its icon from
    /// item.icon.
    /// </summary>
    public void openDialog(s_t_item item,bool islock=false)
    {
        buy_gui.SetActive(false);
        buy_gui.transform.Find("des").GetComponent<UILabel>().text = item.name;
        if (islock)
        {
            buy_gui.transform.Find("lock/Bg").GetComponent<UISprite>().spriteName = "ctg_ui_047";
            buy_gui.transform.Find("lock/lockl").gameObject.SetActive(true);
            buy_gui.transform.Find("des").GetComponent<UILabel>().text = game_data._instance.get_t_language("label_confirmToUnlock02");
            buy_gui.transform.Find("lock").gameObject.SetActive(true);
            buy_gui.transform.Find("lock/Label").GetComponent<UILabel>().text = item.value_2;
            buy_gui.transform.Find("des_2").GetComponent<UILabel>().text = game_data._instance.get_t_language("label_confirmToUnlock02");         
            buy_gui.transform.Find("icon").GetComponent<UITexture>().mainTexture = Resources.Load("ui/icon/Lock") as Texture;
        }
        else
        {
            buy_gui.transform.Find("lock/Bg").GetComponent<UISprite>().spriteName = "ctg_ui_001";
            buy_gui.transform.Find("lock/lockl").gameObject.SetActive(false);
            buy_gui.transform.Find("des_2").GetComponent<UILabel>().text = game_data._instance.get_explain_language(item.text);
            buy_gui.transform.Find("icon").GetComponent<UITexture>().mainTexture = Resources.Load("ui/icon/" + item.icon) as Texture;
        }

        buy_gui.SetActive(true);
       
        // The current panel is hidden behind the dialog, and closeBuyBox shows it again.
        if (now_Open_gui!=null)
        {
            now_Open_gui.SetActive(false);
        }
    }

}
