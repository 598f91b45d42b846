/*
 * Drives the shop screens. Category lists of sBoothTypes are built on first use and handed to the
 * shop page, the bottom strip, the mysterious page or the select page, whose cards route back
 * through select by their index names. Opening with a caller hides that panel and closeShopGUI
 * shows it again, while m_openType records which kind is open until a close resets it to NULL.
 * Purchases check and spend diamonds through game_player, and some then post play_director
 * messages and pause time updates for a scene. Messages from cmessage_center handle recharges,
 * open and close requests and Lever_Upgrade_Prompt item changes, and chosen parts are saved in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using DG.Tweening;
using com.ootii.Messages;

public class ShopManager : MonoBehaviour,IMessage
{
    /// <summary>
    /// Dress-page tabs, filled by the first openDressGUI; getBoothIndex searches this list while a
    /// SHOP is open.
    /// </summary>
    List<sBoothTypes> m_shopTypes = new List<sBoothTypes>();
    List<sBoothTypes> m_ApparelTypes = new List<sBoothTypes>();//服饰装扮
    List<sBoothTypes> m_SundriesTypes = new List<sBoothTypes>();//道具小铺
    List<sBoothTypes> m_roomTypes = new List<sBoothTypes>();//room decorations
    List<sBoothTypes> m_rechargeTypes = new List<sBoothTypes>();//充值
    List<sBoothTypes> m_makeupTypes = new List<sBoothTypes>();//化妆品
    List<sBoothTypes> m_danceTypes = new List<sBoothTypes>();//舞蹈
    /// <summary>
    /// Cards for the select page. openShopGUI builds three, with indexes 1 to 3, and
    /// Init_Select_type builds four starting at index 0. The latter clears the list after a delay,
    /// so the next openShopGUI builds its own set.
    /// </summary>
    List<sBoothTypes> SelectTypesList = new List<sBoothTypes>();

    /// <summary>
    /// Start tabs kept by setStartType for the next openDressGUI, openMakeupGUI or openMystrcalGUI.
    /// </summary>
    int m_shopType = eBoothType.decoration;
    int m_makeUpType = eBoothType.lips;
    public static ShopManager _instance = null;
    public buy_dialog_box m_buyDialog = null;
    public shop_gui m_shop = null;
    public MysteryShopPage m_ysteryGhopPage = null;//神秘商品layer
    public ButtonExhibit m_bottomExhibit = null;//底部展示小类型
    /// <summary>
    /// Panel hidden when a shop opens with a caller and shown again by closeShopGUI. It keeps its
    /// value after closing, so a later open without a caller restores the same panel.
    /// </summary>
    public GameObject m_callTarget;
    public Dictionary<int, int> m_dicUsedItemIndex = new Dictionary<int, int>();//现在穿着的
    public GameObject m_selectPage = null;
    /// <summary>
    /// Which shop kind is open. getBoothIndex and setStartType read it, and both close methods set
    /// it back to NULL.
    /// </summary>
    eShopType m_openType = eShopType.NULL;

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
            GameObject.Destroy(this.gameObject);
            _instance = null;
        }
        cmessage_center._instance.remove_handle(this);
    }

    public void setUsedItemIndex(int type, int index)
    {
        // Persists under ItemUsed_ followed by the type, so type 3 is stored as ItemUsed_3.
        string key = "ItemUsed_" + type;
        PlayerPrefs.SetInt(key, index);
    }

    public int getUsedItemIndex(int type)
    {
        string key = "ItemUsed_" + type;
        // A missing key yields 0, the same as a stored 0.
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }

        return 0;
    }

    sBoothTypes getBoothTarget(string name, int type, int exType = 0)
    {
        // Entry for a tab strip: label, booth type and extra type.
        return new sBoothTypes()
        {
            sName = name,
            iType = type,
            iExType = exType,
        };
    }

    sBoothTypes getBoothTarget(string name, string slogan, string icon, int index, int[] itemType)
    {
        // Entry for a select-page card: label, slogan, icon texture name, the card index that
        // select later switches on, and the item types it lists.
        return new sBoothTypes()
        {
            sName = name,
            sSlogan = slogan,
            index = index,
            icon = icon,
            itmeType = itemType
        };
    }

    // Use this for initialization
    void Start()
    {
        // The recharge, makeup and dance lists are built once here. openMakeupGUI and
        // openMystrcalGUI pass the makeup list as it stands, so they get an empty list if called
        // before Start runs.
        m_rechargeTypes.Add(getBoothTarget(game_data._instance.get_t_language("shop_button10"), eBoothType.recharge));
        m_makeupTypes.Add(getBoothTarget(game_data._instance.get_t_language("face_list37"), eBoothType.lips));
        m_makeupTypes.Add(getBoothTarget(game_data._instance.get_t_language("face_list38"), eBoothType.eyeopen));
        m_makeupTypes.Add(getBoothTarget(game_data._instance.get_t_language("face_list39"), eBoothType.cheek));
        m_makeupTypes.Add(getBoothTarget(game_data._instance.get_t_language("shop_button07"), eBoothType.eyeshadow));
        m_danceTypes.Add(getBoothTarget(game_data._instance.get_t_language("button1_dance"), eBoothType.national));
        // Registers for cmessage_center messages; OnDestroy removes the handler again.
        cmessage_center._instance.add_handle(this);
        // A save that holds none of these two items gets 50 of each; a count already held is kept.
        if (!PlayerPrefs.HasKey("item_2000001"))
        {
            game_player._instance.set_item_num(2000001, 50);
        }
        if (!PlayerPrefs.HasKey("item_2100001"))
        {
            game_player._instance.set_item_num(2100001, 50);
        }
    }

    public int getBoothIndex(int type)
    {
        // Looks the type up only in the list of the open shop kind. Any other open kind, an
        // unbuilt list or an absent type gives -1. With the dress list built and SHOP open, hair
        // gives 1, because clothes sit at 0.
        if (m_openType == eShopType.MAKEUP)
        {
            for (int i = 0; i < m_makeupTypes.Count; ++i)
            {
                if (m_makeupTypes[i].iType == type)
                {
                    return i;
                }
            }
        }
        else if (m_openType == eShopType.SHOP)
        {
            for (int i = 0; i < m_shopTypes.Count; ++i)
            {
                if (m_shopTypes[i].iType == type)
                {
                    return i;
                }
            }
        }

        return -1;
    }

    public void setStartType(int type)
    {
        // Ignored while nothing is open or the mysterious shop is open; otherwise the type is kept
        // as the start tab for the next open of that kind.
        if (m_openType == eShopType.NULL)
        {
            return;
        }

        if (m_openType == eShopType.MAKEUP)
        {
            m_makeUpType = type;
        }
        else if (m_openType == eShopType.SHOP)
        {
            m_shopType = type;
        }
    }


    public void openMakeupGUI(GameObject CallTarget)
    {
        if (CallTarget != null)
        {
            // The caller is hidden now and m_callTarget keeps it, but closeMakeupGUI shows
            // MakeupPage's panel instead of it.
            m_callTarget = CallTarget;
            m_callTarget.SetActive(false);
        }
        m_openType = eShopType.MAKEUP;
        m_bottomExhibit.open_shop(m_makeupTypes, m_makeUpType);
    }

    public GameObject openMystrcalGUI(GameObject CallTarget = null)
    {
        if (CallTarget != null)
        {
            m_callTarget = CallTarget;
            m_callTarget.SetActive(false);
        }
        m_openType = eShopType.Mystrcal;
        // Opens with the makeup tabs and makeup start type. While this kind is open, getBoothIndex
        // returns -1 and setStartType does nothing.
        m_ysteryGhopPage.open_shop(m_makeupTypes, m_makeUpType);
        return m_ysteryGhopPage.gameObject;
    }

    public void openDressGUI(GameObject CallTarget = null)
    {
        if (CallTarget != null)
        {
            m_callTarget = CallTarget;
            m_callTarget.SetActive(false);
        }

        m_openType = eShopType.SHOP;
        // The dress page's categories; the room card (select case 1) keeps its own list.
        if (m_shopTypes.Count == 0)
        {
            m_shopTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_ui02"), eBoothType.decoration));//衣服
            m_shopTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_ui03"), eBoothType.hair));//发型
            m_shopTypes.Add(getBoothTarget(game_data._instance.get_t_language("shop_button12"), eBoothType.headwear));//头饰
            m_shopTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_box_ui07"), eBoothType.shoes));//鞋子
            m_shopTypes.Add(getBoothTarget(game_data._instance.get_t_language("shop_button09"), eBoothType.glasses));//眼镜
            m_shopTypes.Add(getBoothTarget(game_data._instance.get_t_language("shop_button10"), eBoothType.recharge));//充值
        }
        // A type the room tabs recorded is not one of the dress page's: it opens on clothes then.
        m_shop.open_shopApparel(m_shopTypes, getBoothIndex(m_shopType) < 0 ? eBoothType.decoration : m_shopType);
    }

    public GameObject openShopGUI(GameObject CallTarget = null)
    {
        if (CallTarget != null)
        {
            m_callTarget = CallTarget;
            m_callTarget.SetActive(false);
        }
        m_openType = eShopType.SHOP;
        // Built only when empty and without an index-0 card; a four-card list left by
        // Init_Select_type is reused as is.
        if (SelectTypesList.Count == 0)
        {
            SelectTypesList.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_Overview02"), game_data._instance.get_t_language("shop_tips2"), "ctg_ui_sdtb02", 1, new int[] { eBoothType.decorations, eBoothType.wallpaper, eBoothType.Bottom, eBoothType.recharge }));
            SelectTypesList.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_Overview03"), game_data._instance.get_t_language("shop_tips3"), "ctg_ui_sdtb04", 2, new int[] { eBoothType.Sundries, eBoothType.recharge }));
            SelectTypesList.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_Overview04"), game_data._instance.get_t_language("shop_tips4"), "ctg_ui_sdtb05", 3, new int[] { eBoothType.Sundries, eBoothType.recharge }));
        }
        open_shopSelect(SelectTypesList);
        // Returns the shop page object, not the select page that open_shopSelect shows.
        return m_shop.gameObject;
    }

    void select(GameObject obj)
    {
        // Card names are their indexes, set in open_shopSelect, so card n runs case n. A name that
        // is not an integer makes int.Parse throw FormatException.
        int index = int.Parse(obj.name);
        switch (index)
        {
            case 0:
                // Apparel tabs differ from the dress page's list: there is no glasses or recharge
                // entry.
                if (m_ApparelTypes.Count == 0)
                {
                    m_ApparelTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_ui02"), eBoothType.decoration));//衣服
                    m_ApparelTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_ui03"), eBoothType.hair));//发型
                    m_ApparelTypes.Add(getBoothTarget(game_data._instance.get_t_language("shop_button12"), eBoothType.headwear));//头饰
                    m_ApparelTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_box_ui07"), eBoothType.shoes));//鞋子
                }
                m_selectPage.SetActive(false);
                m_shop.open_shopApparel(m_ApparelTypes, eBoothType.decoration);
                break;
            case 1:
                if (m_roomTypes.Count == 0)
                {
                    m_roomTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_ui07"), eBoothType.decorations));//装饰
                    m_roomTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_box_ui03"), eBoothType.wallpaper));//墙纸
                    m_roomTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_ui21"), eBoothType.Bottom));//底纹
                }
                m_selectPage.SetActive(false);
                m_shop.open_shop(m_roomTypes, eBoothType.decorations);
                break;
            case 2:
                m_selectPage.SetActive(false);
                if (m_SundriesTypes.Count == 0)
                {
                    m_SundriesTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_ui09"), eBoothType.Cosmetics));//化妆品
                    m_SundriesTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_ui22"), eBoothType.magicWant));//魔力想想上
                    m_SundriesTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_ui10"), eBoothType.Clothmaterial));//服装材料商
                }
                m_shop.open_shop(m_SundriesTypes, eBoothType.Cosmetics);
                break;
            // Both indexes open the shop filtered to recharge items only.
            case 3:
            case 8:
                m_selectPage.SetActive(false);
                m_shop.show_type(new int[] { eBoothType.recharge });
                break;
            // Any other index does nothing, and the select page stays shown.
            default:
                break;
        }
    }

    void click(GameObject obj)
    {
        // Close on the select page leaves the shop. Close on a category page returns to the select
        // page, rebuilt by openShopGUI without changing the caller, and hides the category page.
        if (obj.transform.name == "close")
        {
            if (m_selectPage.gameObject.activeSelf)
            {
                _instance.closeShopGUI();
            }
            else
            {
                openShopGUI();
                m_shop.gameObject.SetActive(false);
            }
        }
    }

    public void open_shopSelect(List<sBoothTypes> boothType)
    {
        GameObject group = m_selectPage.transform.Find("select").gameObject;
        // Old cards are removed before cloning, so repeated opens do not stack them.
        sys._instance.remove_child(group);
        GameObject res = m_selectPage.transform.Find("booth_res").gameObject;
        int i = 0;
        foreach (sBoothTypes boothTarget in boothType)
        {
            GameObject gui = Instantiate(res);
            gui.transform.parent = group.transform;
            // Cards stack downward 190 units apart: 0, -190 and -380 for the first three.
            gui.transform.localPosition = new Vector3(0.0f, -190 * i, 0.0f);
            gui.transform.localEulerAngles = Vector3.zero;
            gui.transform.localScale = Vector3.one;
            gui.name = boothTarget.index.ToString();
            gui.transform.Find("Label").GetComponent<UILabel>().text = boothTarget.sName;
            gui.transform.Find("sSlogan").GetComponent<UILabel>().text = boothTarget.sSlogan;
            gui.transform.Find("icon").GetComponent<UITexture>().mainTexture = Resources.Load("ui/texture/" + boothTarget.icon)as Texture;
            gui.SetActive(true);
            // Incremented before the animations, so the first card's delay argument is 0.1 and the
            // second's 0.2, while positions used the old value.
            ++i;

            // Starts transparent; the alpha animation raises it from 0 to 1 over 0.6.
            gui.GetComponent<UISprite>().alpha = 0.0f;

            sys._instance.add_pos_anim(gui, 0.6f, new Vector3(0.0f, 100, 0.0f), i * 0.1f);
            sys._instance.add_alpha_anim(gui, 0.6f, 0.0f, 1.0f, i * 0.1f);
        }

        StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f, delegate()
        {
            sys._instance.play_sound("sound/Others/Page Jump-1");
        }));
        Resources.UnloadUnusedAssets();
        m_selectPage.SetActive(true);

        // The diamond count is read again each time the page opens.
        m_selectPage.transform.Find("theme/dia/Label").GetComponent<UILabel>().text = game_player._instance.get_dia().ToString();
    }

    public void OpenBuyDialog(s_t_item target, GameObject m_gui = null)
    {
        m_buyDialog.openDialog(target, m_gui, true);
    }

    public void Primaryclothing(GameObject m_gui)
    {
        m_buyDialog.Primaryclothing(m_gui);
    }

    public void openRechargeGUI(GameObject CallTarget = null)
    {
        if (CallTarget != null)
        {
            m_callTarget = CallTarget;
            m_callTarget.SetActive(false);
        }
        m_shop.showRecharge();
    }

    public void closeShopGUI()
    {
        m_shop.close_shop();
        
        if (m_ysteryGhopPage != null)
        {
            m_ysteryGhopPage.close_shop();
        }

        if (m_bottomExhibit != null)
        {
            m_bottomExhibit.close_shop();
        }
        if (m_selectPage != null)
            m_selectPage.gameObject.SetActive(false);
        if (TrainMainPage._instance != null)
            TrainMainPage._instance.UpdateDia();
        // Unity's bool conversion treats a destroyed caller as absent. The fallback then needs
        // TrainMainPage._instance to exist and becomes the remembered caller.
        if (m_callTarget)
        {
            m_callTarget.SetActive(true);
        }
        else
        {
            m_callTarget = TrainMainPage._instance.m_gui;
            m_callTarget.SetActive(true);
        }
        m_openType = eShopType.NULL;
    }

    public void closeMakeupGUI()
    {
        // Unlike closeShopGUI, this leaves the select page and m_callTarget alone and always shows
        // MakeupPage's panel, which must exist.
        m_shop.close_shop();
        if (m_ysteryGhopPage != null)
        {
            m_ysteryGhopPage.close_shop();
        }

        if (m_bottomExhibit != null)
        {
            m_bottomExhibit.close_shop();
        }
        MakeupPage._instance.m_gui.SetActive(true);
        m_openType = eShopType.NULL;
    }

    public void buyItem(s_t_item item,bool isCloseShopGUI = true)
    {
        // A call passing exactly the item and the flag binds to this overload, since the other
        // would need defaults for pageObj and func. With too few diamonds nothing happens.
        if (game_player._instance.isDiaEnough(item.dia_cost, null, item, null, null))
        {
            game_player._instance.cost_dia(item.dia_cost);
            game_player._instance.add_item(item.id);
            sys._instance.use_item(item);
            if (isCloseShopGUI)
            {
                closeShopGUI();
            }
        }
    }

    public void buyItem(s_t_item item, bool isCloseShopGUI = true,GameObject pageObj = null, UnityAction func = null)
    {
        // The purchase is charged and granted before any close, refresh or scene. With too few
        // diamonds only func runs, and the diamond label is refreshed in both cases.
        if (game_player._instance.isDiaEnough(item.dia_cost, pageObj, item, null, null))
        {
            sys._instance.play_sound("sound/Others/purchased2");
            game_player._instance.cost_dia(item.dia_cost);
            if (item.type == 24)//构筑物购买数量更改为一次性获得5个
            {
                game_player._instance.add_item(item.id, 5);
            }
            else {
                game_player._instance.add_item(item.id);
            }
            
            sys._instance.prompt_dialog_box(item.name + game_data._instance.get_t_language("label_random_tips89"));

            if (isCloseShopGUI)
            {
                closeShopGUI();
            }
            else if (item.type == 30)//构筑物购买，购买完毕后直接弹出学习minigame
            {
                // value_0 holds the director pair as comma-separated text; its first two parts are
                // posted, as in AppearPage.playDance.
                string[] directors = item.value_0.Split(',');
                if (directors.Length > 1)
                {
                    // pageObj is dereferenced here and in the delayed callback, so type 30
                    // purchases that keep the shop open need a non-null pageObj.
                    pageObj.SetActive(false);
                    
                    // Time updates stop while the scene plays. The callback after the 9.0 delay
                    // hides the speak box, restarts them, shows the page again and refreshes type
                    // 30 items.
                    ManagerCtrl._instance.StopTimeUpdate();
                    s_message message = new s_message();
                    message.m_type = "play_director";
                    message.m_string.Add(directors[0]);
                    message.m_string.Add(directors[1]);
                    cmessage_center._instance.add_message(message);
                    TrainMainPage._instance.m_gui.SetActive(false);

                    StartCoroutine(ManagerCtrl._instance.DelayFunc(9.0f, delegate
                    {
                        s_message _mesage = new s_message();
                        _mesage.m_type = "Hide_SpeakBox";
                        cmessage_center._instance.add_message(_mesage);
                        ManagerCtrl._instance.StartTimeUpdate();
                        pageObj.SetActive(true);
                        if (pageObj.GetComponent<shop_gui>())
                        {
                            pageObj.GetComponent<shop_gui>().show_type(30);
                        }
                    }));

                
                }
                else
                {//没有播故事
                    if (pageObj.GetComponent<shop_gui>())
                    {
                        pageObj.GetComponent<shop_gui>().show_type(30);//商品刷新
                    }
                }
            }
            //购买完物品刷新界面
            if (item.type == eBoothType.hair || item.type == eBoothType.decoration || item.type == eBoothType.glasses || item.type == eBoothType.shoes || item.type == eBoothType.headwear)
            {
                // Checked even after closeShopGUI has run, so pageObj must be non-null for these
                // five types.
                if (pageObj.GetComponent<shop_gui>())
                {
                    pageObj.GetComponent<shop_gui>().UpdateShowType();
                }
            }

            

        }
        else if (func != null)
        {
            func.Invoke();
        }

        m_shop.UpdateDia();
    }

    public void PayItem(s_t_item item,bool try_on = false)
    {
        // Saves the chosen part under AutonomyItemPart followed by the type, for example
        // AutonomyItemPart3 for type 3. Types other than hair, headwear, shoes and decoration
        // change nothing here.
        if (item.type == eBoothType.hair ||
            item.type == eBoothType.headwear || item.type == eBoothType.shoes)
        {
            Debug.Log("下次更新换装");
            sys._instance.prompt_dialog_box(game_data._instance.get_t_language("change_clothe04"));
            //无论如何都更新穿着,代表加载下来主角之后就更新装扮
            PlayerPrefs.SetInt("AutonomyItemPart" + item.type, item.id);
            m_shop.UpdateShowType();
        }
        else if (item.type == eBoothType.decoration)
        {
            // A missing now_schedule_type key reads as 0, so the normal branch runs.
            if (PlayerPrefs.GetInt("now_schedule_type") == 11)//引导换发型的时候进行不一样得操作
            {
                s_message message = new s_message();
                message.m_type = "Update_Upgrade_Prompt";
                cmessage_center._instance.add_message(message);


                PlayerPrefs.SetInt("AutonomyItemPart" + item.type, item.id);
                _instance.closeShopGUI();
              
                s_message _msg = new s_message();

                // With fewer than two comma parts, no scene plays and no item_part message is
                // sent, though the part is already saved and the shop closed.
                string[] directors = item.value_0.Split(',');

                if (directors.Length > 1)
                {
                    ManagerCtrl._instance.StopTimeUpdate();
                    _msg.m_type = "play_director";
                    _msg.m_string.Add(directors[0]);
                    _msg.m_string.Add(directors[1]);
                    cmessage_center._instance.add_message(_msg);

                    // After the 1f delay, a separate item_part message carries the item. _msg is
                    // reassigned first, so the play_director message already posted is not
                    // altered.
                    StartCoroutine(ManagerCtrl._instance.DelayFunc(1f, delegate
                    {
                        _msg = new s_message();
                        _msg.m_type = "item_part";
                        _msg.m_object.Add(item);
                        cmessage_center._instance.add_message(_msg);
                    }));
                }
            }
            else
            {
                Debug.Log("下次更新换装");
                sys._instance.prompt_dialog_box(game_data._instance.get_t_language("change_clothe04"));
                //无论如何都更新穿着,代表加载下来主角之后就更新装扮
                PlayerPrefs.SetInt("AutonomyItemPart" + item.type, item.id);
                m_shop.UpdateShowType();
            }
        }
    }

    void IMessage.message(s_message message)
    {
        if (message.m_type == "recharge2")
        {
            // m_ints[0] is an item id whose value_0 holds the diamond amount as text, and
            // int.Parse throws if it is not an integer. Only id 80000 skips the success prompt.
            s_t_item item = game_data._instance.get_t_item(message.m_ints[0]);
            game_player._instance.add_dia(int.Parse(item.value_0));
            if (message.m_ints[0] != 80000)
            {
                sys._instance.prompt_dialog_box(game_data._instance.get_t_language("remind_10"));
            }
            if (TrainMainPage._instance != null)
                TrainMainPage._instance.UpdateDia();
            Loading._instance.hideGui();
            m_shop.UpdateDia();
        }
        else if (message.m_type == "buy_item" && this.gameObject.activeSelf)
        {
            // Handled only while this object is active and only for items with goods 0. These cost
            // gold, not diamonds, and always close the shop.
            s_t_item item = (s_t_item)message.m_object[0];
            if (item.goods == 0 && this.gameObject.activeSelf)
            {
                game_player._instance.add_item(item.id);
                sys._instance.prompt_dialog_box(item.name + game_data._instance.get_t_language("label_random_tips89"));
                sys._instance.use_item(item);
                game_player._instance.cost_gold(item.get_cost());
                _instance.closeShopGUI();
            }
        }
        else if (message.m_type == "OpenMystrcalGUI")
        {
            _instance.openMystrcalGUI();
        }
        else if (message.m_type == "UpdateMystrcalGUI")
        {
            m_ysteryGhopPage.UpdateMystrcalGUI();
        }
        else if (message.m_type == "show_recharge_gui")
        {
            _instance.openRechargeGUI();
        }else if (message.m_type == "Init_Select_type"&&this.gameObject.activeSelf)
        {

            // Marks a SHOP as open the way openShopGUI does, without touching m_callTarget.
            m_openType = eShopType.SHOP;
            // A list that openShopGUI built lacks the apparel entry: it is built again.
            if (SelectTypesList.Count == 0 || SelectTypesList[0].index != 0)
            {
                SelectTypesList.Clear();
                SelectTypesList.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_Overview01"), game_data._instance.get_t_language("shop_tips1"), "ctg_ui_sdtb01", 0, new int[] { eBoothType.decoration, eBoothType.hair, eBoothType.recharge }));
                SelectTypesList.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_Overview02"), game_data._instance.get_t_language("shop_tips2"), "ctg_ui_sdtb02", 1, new int[] { eBoothType.decorations, eBoothType.wallpaper, eBoothType.Bottom, eBoothType.recharge }));
                SelectTypesList.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_Overview03"), game_data._instance.get_t_language("shop_tips3"), "ctg_ui_sdtb04", 2, new int[] { eBoothType.Sundries, eBoothType.recharge }));
                SelectTypesList.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_Overview04"), game_data._instance.get_t_language("shop_tips4"), "ctg_ui_sdtb05", 3, new int[] { eBoothType.Sundries, eBoothType.recharge }));                

            }
            open_shopSelect(SelectTypesList);
            // The list is cleared after the delay of 7, so a later openShopGUI rebuilds its
            // three-card list; cards already shown stay on screen.
            StartCoroutine(sys._instance.DelayFunc(7, delegate {
                SelectTypesList.Clear();
            }));

        }else if (message.m_type == "Open_Shop_type"&&this.gameObject.activeSelf)
        {

            // A temporary object carries the index as its name for select, and is destroyed after.
            GameObject obj = new GameObject();
            // m_string[0] must be an integer string for the int.Parse in select.
            obj.name = message.m_string[0].ToString();
            select(obj);
            Destroy(obj);
        }
        else if (message.m_type == "Close_Shop"&&this.gameObject.activeSelf)
        {
            // Unlike closeShopGUI, this neither shows the caller panel nor resets m_openType, and
            // it expects the mysterious page and bottom strip to be assigned.
            m_shop.close_shop();
            m_ysteryGhopPage.close_shop();
            m_bottomExhibit.close_shop();
            m_selectPage.gameObject.SetActive(false);
        }
        else if (message.m_type == "Lever_Upgrade_Prompt")
        {
            // Applies the item through PayItem as if it had been chosen in the shop.
            PayItem((s_t_item)message.m_object[0], false);
        }
    }

    void IMessage.net_message(s_net_message message)
    {

    }
    
}
