/*
 * Builds the shop screen: a column of booth tabs under m_boothRoot and a scrollable grid of item
 * cells under m_root. open_shop and open_shopApparel record the mode and start type, build the
 * tabs with initBoothType, and show the first grid; a tab click goes through select, which
 * restyles the tabs and rebuilds the grid. Each grid build clears m_root and runs a layout method
 * (init, initB or initC) that sets the column count m_HmaxCount and the column step m_offsetX from
 * the phone view width. It then precomputes slot positions in m_pos and places one cell per item
 * that passes the filters. m_type and m_IsApparel outlive each build, so the "Open_show_type"
 * message and UpdateShowType can rebuild the same list; the class registers for messages in Start
 * and unregisters in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class shop_gui : MonoBehaviour, IMessage
{
    /// <summary>
    /// Slot positions are computed before any cell exists. Cells take them in order by a running
    /// count, so skipped items leave no gap in the grid.
    /// </summary>
    private List<Vector3> m_pos = new List<Vector3>();
    private int m_sz_select = 1;
    private int m_tp_select = 1;
    /// <summary>
    /// Bottom gradient of an unselected tab label, set by normal; the channels are 168, 169 and 171
    /// out of 255.
    /// </summary>
    private Color m_gray = new Color(168f / 255f, 169f / 255f, 171f / 255f, 1f);
    private List<sBoothTypes> BoothTypesList = new List<sBoothTypes>();
    /// <summary>
    /// Last type shown. select updates it, and the message handler and UpdateShowType rebuild it.
    /// </summary>
    private int m_type = 1;
    public GameObject m_boothRes;
    public GameObject m_boothRoot;
    public GameObject m_pack_res;
    public GameObject m_packSlogan_res;
    public GameObject m_packApparel_res;
    public GameObject m_root;
    public GameObject m_drag_view;
    public string m_callName;
    /// <summary>
    /// Horizontal distance between columns; each layout method overwrites this default.
    /// </summary>
    public float m_offsetX = 143f;
    private bool m_bIsDressPart;
    /// <summary>
    /// Columns per row, set by the layout methods. It is used both to lay out m_pos and to find a
    /// cell's row for the intro animation.
    /// </summary>
    private int m_HmaxCount;
    /// <summary>
    /// Scale of apparel cells. Only initC's 448960 ratio branch changes it, to 0.9, and nothing in
    /// this class sets it back afterwards.
    /// </summary>
    private Vector3 itemScale = Vector3.one;
    public UILabel m_gold;
    public UILabel m_dia;
    private bool m_bIsInit;
    /// <summary>
    /// Set by the open call and read by select and the message handler to choose between the
    /// apparel grid and the plain grid.
    /// </summary>
    private bool m_IsApparel;
    /// <summary>
    /// The highlighted tab; select restores it with normal before highlighting the next one.
    /// </summary>
    public GameObject m_selectedType;

    /// <summary>
    /// "close" works in two steps. While the tab column is hidden, as after the array form of
    /// show_type that showRecharge may use, it brings the tabs back and hides the grid. Only when
    /// the tabs are showing does it close the shop through ShopManager.
    /// </summary>
    private void click(GameObject obj)
    {
        if (obj.transform.name == "close")
        {
            if (this.m_boothRoot.gameObject.activeSelf)
            {
                ShopManager._instance.closeShopGUI();
            }
            else
            {
                this.m_boothRoot.SetActive(true);
                this.m_root.SetActive(false);
            }
        }
        else if (obj.transform.name == "closeDress")
        {
            ShopManager._instance.closeShopGUI();
        }
        else if (obj.transform.name == "showRecharge")
        {
            this.showRecharge();
        }
        else if (obj.transform.name == "closeNewbieGuide")
        {
        }
    }

    /// <summary>
    /// Layout for the plain grid. The panel is moved and clipped from the view width, with offsets
    /// that depend on whether ScreenRatio() returns 189, and the drag area is the view width less
    /// 160. For a view width of 1280 the drag width is 1120; 1120 / 143 gives 7 columns, 1120 - 7 *
    /// 140 = 140, 140 / 7 = 20, so the step is 138 + 20 = 158, all in integer division.
    /// </summary>
    private void init()
    {
        float viewWidth = sys._instance.m_phoneViewWid;
        float viewHeight = 834.24f;
        if (UIManager._instance.ScreenRatio() == 189)
        {
            this.m_root.transform.localPosition = new Vector3(175f - (viewWidth / 2f), 0f, 0f);
            this.m_root.GetComponent<UIPanel>().clipOffset = new Vector2(viewWidth * 0.5f, 0f);
            this.m_root.GetComponent<UIPanel>().SetRect(0f, (viewHeight * -0.5f) + 30f, viewWidth, viewHeight - 30f);
        }
        else
        {
            this.m_root.transform.localPosition = new Vector3(192f - (viewWidth / 2f), 0f, 0f);
            this.m_root.GetComponent<UIPanel>().clipOffset = new Vector2(viewWidth * 0.5f, 0f);
            this.m_root.GetComponent<UIPanel>().SetRect(-50f, (viewHeight * -0.5f) + 35f, viewWidth, viewHeight - 30f);
        }
        this.m_drag_view.transform.localPosition = new Vector3(110f - (viewWidth / 2f), this.m_root.transform.localPosition.y, 0f);
        int dragWidth = (int)(viewWidth - 160f);
        int dragHeight = 835;
        this.m_drag_view.GetComponent<UISprite>().width = dragWidth;
        this.m_drag_view.GetComponent<UISprite>().height = dragHeight;
        this.m_drag_view.GetComponent<BoxCollider>().size = new Vector2(dragWidth, dragHeight);
        // The collider centre is half its size to the right and below the origin, so its top-left
        // corner sits on the drag view's position. With a height of 835, the integer division
        // gives -417.
        this.m_drag_view.GetComponent<BoxCollider>().center = new Vector2(dragWidth / 2, dragHeight / -2);
        this.m_HmaxCount = dragWidth / 143;
        this.m_offsetX = 138 + ((dragWidth - (this.m_HmaxCount * 140)) / this.m_HmaxCount);
    }

    /// <summary>
    /// Layout for the multi-type grid. The collider spans the full view width while the sprite uses
    /// w. With a view width of 1280 outside the 189 case, w is 1230; 1230 / 145 gives 8 columns,
    /// 1230 - 8 * 143 = 86, 86 / 8 = 10, and the step is 145 + 10 = 155.
    /// </summary>
    private void initB()
    {
        float viewWidth = sys._instance.m_phoneViewWid;
        float viewHeight = 834.24f;
        this.m_root.GetComponent<UIPanel>().SetRect(0f, (viewHeight * -0.5f) + 30f, viewWidth, viewHeight - 30f);
        int w = 0;
        if (UIManager._instance.ScreenRatio() == 189)
        {
            this.m_root.transform.localPosition = new Vector3(-((viewWidth - 28f) / 2f), 0f, 0f);
            this.m_root.GetComponent<UIPanel>().clipOffset = new Vector2((viewWidth - 28f) * 0.5f, 0f);
            this.m_drag_view.transform.localPosition = new Vector3(-((viewWidth - 20f) / 2f), this.m_root.transform.localPosition.y, 0f);
            w = (int)(viewWidth - 20f);
        }
        else
        {
            this.m_root.transform.localPosition = new Vector3((-viewWidth / 2f) + 34f, 0f, 0f);
            this.m_root.GetComponent<UIPanel>().clipOffset = new Vector2((viewWidth - 34f) * 0.5f, 0f);
            this.m_drag_view.transform.localPosition = new Vector3(-((viewWidth - 20f) / 2f), this.m_root.transform.localPosition.y, 0f);
            w = (int)(viewWidth - 50f);
        }
        int dragHeight = 835;
        this.m_drag_view.GetComponent<UISprite>().width = w;
        this.m_drag_view.GetComponent<UISprite>().height = dragHeight;
        this.m_drag_view.GetComponent<BoxCollider>().size = new Vector2(viewWidth, dragHeight);
        this.m_drag_view.GetComponent<BoxCollider>().center = new Vector2(viewWidth / 2f, dragHeight / -2);
        this.m_HmaxCount = w / 145;
        this.m_offsetX = 145 + ((w - (this.m_HmaxCount * 143)) / this.m_HmaxCount);
    }

    /// <summary>
    /// Layout for the apparel grid, with columns at least 290 wide and a drag area 765 high. The
    /// 448960 ratio case also shrinks apparel cells through itemScale.
    /// </summary>
    private void initC()
    {
        float viewWidth = sys._instance.m_phoneViewWid;
        float viewHeight = 834.24f;
        if (UIManager._instance.ScreenRatio() == 189)
        {
            this.m_root.transform.localPosition = new Vector3(175f - (viewWidth / 2f), 0f, 0f);
            this.m_root.GetComponent<UIPanel>().clipOffset = new Vector2(viewWidth * 0.45f, 0f);
            this.m_root.GetComponent<UIPanel>().SetRect(0f, (viewHeight * -0.5f) + 35f, viewWidth, viewHeight - 30f);
        }
        else if (UIManager._instance.ScreenRatio() == 448960)
        {
            this.m_root.transform.localPosition = new Vector3(168f - (viewWidth / 2f), 0f, 0f);
            this.m_root.GetComponent<UIPanel>().clipOffset = new Vector2(viewWidth * 0.5f, 0f);
            this.m_root.GetComponent<UIPanel>().SetRect(-50f, (viewHeight * -0.5f) + 35f, viewWidth + 20f, viewHeight - 30f);
            this.itemScale = new Vector3(0.9f, 0.9f, 0.9f);
        }
        else
        {
            this.m_root.transform.localPosition = new Vector3(205f - (viewWidth / 2f), 0f, 0f);
            this.m_root.GetComponent<UIPanel>().clipOffset = new Vector2(viewWidth * 0.5f, 0f);
            this.m_root.GetComponent<UIPanel>().SetRect(-50f, (viewHeight * -0.5f) + 35f, viewWidth + 20f, viewHeight - 30f);
        }
        this.m_drag_view.transform.localPosition = new Vector3(110f - (viewWidth / 2f), this.m_root.transform.localPosition.y, 0f);
        int dragWidth = (int)(viewWidth - 160f);
        int dragHeight = 765;
        this.m_drag_view.GetComponent<UISprite>().width = dragWidth;
        this.m_drag_view.GetComponent<UISprite>().height = dragHeight;
        this.m_drag_view.GetComponent<BoxCollider>().size = new Vector2(dragWidth, dragHeight);
        this.m_drag_view.GetComponent<BoxCollider>().center = new Vector2(dragWidth / 2, dragHeight / -2);
        this.m_HmaxCount = dragWidth / 290;
        // Keeps at least one column when the drag width is under 290, so the division below and
        // the row loops in show_typeApparel get a nonzero count.
        if (this.m_HmaxCount <= 0)
        {
            this.m_HmaxCount = 1;
        }
        // For example, a drag width of 1120 gives 3 columns, 1120 - 900 = 220, 220/3 = 73, so the
        // step is 300 + 73 = 373.
        this.m_offsetX = 300 + ((dragWidth - (this.m_HmaxCount * 300)) / this.m_HmaxCount);
    }

    /// <summary>
    /// Rebuilds the tab column from scratch. Old tabs under m_boothRoot are removed, and each kept
    /// entry gets a tab 80 units below the last, starting at y = 10 (10, -70, -150, ...). Each tab
    /// is named by its numeric iType, which select later parses back into the type to show. The
    /// first tab built is highlighted and stored as m_selectedType whatever type is passed, and
    /// isCollider false leaves every tab unclickable.
    /// </summary>
    public void initBoothType(List<sBoothTypes> boothType, int type, bool isCollider = true)
    {
        this.m_boothRoot.SetActive(true);
        sys._instance.remove_child(this.m_boothRoot);
        int num = 0;
        foreach (sBoothTypes types in boothType)
        {
            // Clothes tabs are hidden while m_review is 1. Skipped tabs do not advance num, so no
            // gap is left.
            if ((types.iType == eBoothType.decoration) && (game_data._instance.m_review == 1))
            {
                continue;
            }
            GameObject tab = UnityEngine.Object.Instantiate<GameObject>(this.m_boothRes);
            tab.transform.parent = this.m_boothRoot.transform;
            tab.transform.localPosition = new Vector3(0f, 10 - (80 * num), 0f);
            tab.transform.localEulerAngles = Vector3.zero;
            tab.transform.localScale = Vector3.one;
            tab.transform.name = types.iType.ToString();
            tab.SetActive(true);
            tab.transform.Find("Label").GetComponent<UILabel>().text = types.sName;
            if (!isCollider)
            {
                tab.GetComponent<BoxCollider>().enabled = false;
            }
            if (num == 0)
            {
                this.m_selectedType = tab;
                tab.transform.GetComponent<UISprite>().spriteName = "ctg_ui_026";
            }
            num++;
        }
    }

    private sBoothTypes getBoothTarget(string name, int type, int exType = 0)
    {
        // Packs a tab's label, type and extra type into a new sBoothTypes.
        return new sBoothTypes { sName = name, iType = type, iExType = exType };
    }

    /// <summary>
    /// Returns a tab to its unselected look, undoing what select does: button, sprite and collider
    /// are enabled again, the sprite becomes ctg_ui_027, and the label gradient runs from white to
    /// m_gray.
    /// </summary>
    private void normal(GameObject obj)
    {
        obj.GetComponent<UIButton>().enabled = true;
        obj.GetComponent<UISprite>().enabled = true;
        obj.GetComponent<UIButton>().normalSprite = "ctg_ui_027";
        obj.GetComponent<UISprite>().spriteName = "ctg_ui_027";
        obj.GetComponent<BoxCollider>().enabled = true;
        obj.transform.Find("Label").GetComponent<UILabel>().gradientTop = Color.white;
        obj.transform.Find("Label").GetComponent<UILabel>().gradientBottom = this.m_gray;
    }

    private void OnDestroy()
    {
        cmessage_center._instance.remove_handle(this);
    }

    /// <summary>
    /// The currency labels are refreshed each time the shop object is enabled.
    /// </summary>
    public void OnEnable()
    {
        this.UpdateDia();
    }

    /// <summary>
    /// Sets the mode and m_type first, then builds the tabs, activates the shop and builds the
    /// first grid with the plain layout.
    /// </summary>
    public void open_shop(List<sBoothTypes> boothType, int startType)
    {
        this.m_IsApparel = false;
        this.m_type = startType;
        this.initBoothType(boothType, startType, true);
        base.gameObject.SetActive(true);
        this.show_type(startType);
    }

    public void open_shopApparel(List<sBoothTypes> boothType, int startType)
    {
        this.m_IsApparel = true;
        this.m_type = startType;
        this.initBoothType(boothType, startType, true);
        base.gameObject.SetActive(true);
        this.show_typeApparel(startType);
    }

    /// <summary>
    /// Hides the shop and destroys both the grid cells and the tabs, so the next open must rebuild
    /// both.
    /// </summary>
    public void close_shop()
    {
        base.gameObject.SetActive(false);
        sys._instance.remove_child(this.m_root);
        sys._instance.remove_child(this.m_boothRoot);
    }

    /// <summary>
    /// Handles a tab click. The previous tab is restored, and the clicked one is highlighted with
    /// its button and collider off so it cannot be clicked again while selected. The tab's name is
    /// parsed as the type, so tab names must stay numeric as initBoothType sets them.
    /// </summary>
    private void select(GameObject obj)
    {
        if (this.m_selectedType)
        {
            this.normal(this.m_selectedType);
        }
        obj.GetComponent<UIButton>().enabled = false;
        obj.GetComponent<UISprite>().spriteName = "ctg_ui_026";
        obj.GetComponent<BoxCollider>().enabled = false;
        this.m_selectedType = obj;
        // Keeps x but sets y back to 0, so the new list starts scrolled to the top.
        this.m_root.transform.localPosition = new Vector3(this.m_root.transform.localPosition.x, 0f);
        if (this.m_IsApparel)
        {
            this.show_typeApparel(int.Parse(obj.name));
            // m_type is updated in both modes. Open_show_type and UpdateShowType re-show this
            // stored type.
            this.m_type = int.Parse(obj.name);
        }
        else
        {
            this.show_type(int.Parse(obj.name));
            this.m_type = int.Parse(obj.name);
        }
    }

    /// <summary>
    /// Builds the plain grid for one type. It records the type with ShopManager, stops any
    /// SpringPanel still moving m_root, destroys the old cells and recomputes the layout before
    /// placing new ones.
    /// </summary>
    public void show_type(int type)
    {
        ShopManager._instance.setStartType(type);
        this.m_root.SetActive(true);
        if (this.m_root.GetComponent<SpringPanel>() != null)
        {
            this.m_root.GetComponent<SpringPanel>().enabled = false;
        }
        sys._instance.remove_child(this.m_root);
        this.init();
        int num = 0;
        List<int> itemIdList = game_data._instance.get_itemList(type);
        this.m_pos.Clear();
        int row = 0;
        int index = 0;
        // Slots come in whole rows. For 10 ids and 7 columns the inner loop runs twice, adding 14
        // slots on rows 0 and 1, 214 units apart. Filters only drop items, so the cells never run
        // past the slots.
        while (index < itemIdList.Count)
        {
            for (int i = 0; i < this.m_HmaxCount; i++)
            {
                this.m_pos.Add(new Vector3(this.m_offsetX * i, -214 * row, 0f));
                index++;
            }
            row++;
        }
        // Type 30 lists every item, sorted by ascending showLevel, and applies none of the filters
        // used for other types.
        if (type == 30)
        {
            List<s_t_item> items = new List<s_t_item>();
            for (int j = 0; j < itemIdList.Count; j++)
            {
                s_t_item item = game_data._instance.get_t_item(itemIdList[j]);
                items.Add(item);
            }
            items.Sort((x,y) => x.showLevel.CompareTo(y.showLevel));
            for (int k = 0; k < items.Count; k++)
            {
                s_t_item item = items[k];
                GameObject cell = UnityEngine.Object.Instantiate<GameObject>(this.m_pack_res);
                cell.transform.name = item.id.ToString();
                cell.transform.parent = this.m_root.transform;
                cell.transform.localPosition = this.m_pos[num];
                cell.transform.localScale = new Vector3(1f, 1f, 1f);
                cell.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                cell.SetActive(true);
                cell.GetComponent<pack_res>().init(item.id, num);
                // num / m_HmaxCount is the cell's row, so only the first five rows animate. Each
                // of those cells starts at alpha 0 and runs 0.6 s position and alpha animations
                // (offset 0, 100, 0; alpha 0 to 1), delayed by num * 0.1 s, giving a staggered
                // entry.
                if (num / this.m_HmaxCount < 5)
                {
                    cell.GetComponent<UISprite>().alpha = 0f;
                    sys._instance.add_pos_anim(cell, 0.6f, new Vector3(0f, 100f, 0f), num * 0.1f);
                    sys._instance.add_alpha_anim(cell, 0.6f, 0f, 1f, num * 0.1f);
                }
                num++;
            }
            items.Clear();
        }
        else
        {
            for (int m = 0; m < itemIdList.Count; m++)
            {
                int id = itemIdList[m];
                s_t_item item = game_data._instance.get_t_item(id);
                // Recharge shows only items with type_ex 1. Other types skip items with source 0,
                // and review mode hides sexy items.
                if ((type == eBoothType.recharge) && (item.type_ex != 1))
                {
                    continue;
                }
                if ((item.source == 0) && (type != eBoothType.recharge))
                {
                    continue;
                }
                if ((game_data._instance.m_review == 1) && (item.isSexy > 0))
                {
                    continue;
                }
                // These two ids are never shown in this grid.
                if ((id == 2000001) || (id == 2100001))
                {
                    continue;
                }
                GameObject cell = UnityEngine.Object.Instantiate<GameObject>(this.m_pack_res);
                cell.transform.name = item.id.ToString();
                cell.transform.parent = this.m_root.transform;
                cell.transform.localPosition = this.m_pos[num];
                cell.transform.localScale = new Vector3(1f, 1f, 1f);
                cell.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                cell.SetActive(true);
                cell.GetComponent<pack_res>().init(item.id, num);
                if (num / this.m_HmaxCount < 5)
                {
                    cell.GetComponent<UISprite>().alpha = 0f;
                    sys._instance.add_pos_anim(cell, 0.6f, new Vector3(0f, 100f, 0f), num * 0.1f);
                    sys._instance.add_alpha_anim(cell, 0.6f, 0f, 1f, num * 0.1f);
                }
                num++;
            }
        }
        // The page sound plays 0.2 s later through a coroutine on this object. Assets no longer
        // referenced after the old cells were destroyed are then unloaded.
        base.StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f, () => sys._instance.play_sound("sound/Others/Page Jump-1")));
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Shows the items of several types in one grid with the initB layout and hides the tab column,
    /// so the close button first brings the tabs back. The inner slot loop breaks once a type's ids
    /// are used up, so a type's last row may be partial.
    /// </summary>
    public void show_type(int[] type)
    {
        base.gameObject.SetActive(true);
        this.m_boothRoot.SetActive(false);
        this.m_pos.Clear();
        if (this.m_root.GetComponent<SpringPanel>() != null)
        {
            this.m_root.GetComponent<SpringPanel>().enabled = false;
        }
        sys._instance.remove_child(this.m_root);
        this.initB();
        int num = 0;
        // row is not reset per type, so each type's slots start on a new row below the previous
        // type's. Cells still take slots by the running num, so a skipped item moves later cells
        // back one slot.
        int row = 0;
        for (int i = 0; i < type.Length; i++)
        {
            List<int> itemIdList = game_data._instance.get_itemList(type[i]);
            int index = 0;
            while (index < itemIdList.Count)
            {
                for (int j = 0; j < this.m_HmaxCount; j++)
                {
                    this.m_pos.Add(new Vector3(this.m_offsetX * j, -214 * row, 0f));
                    index++;
                    if (index >= itemIdList.Count)
                    {
                        break;
                    }
                }
                row++;
            }
            // A type 30 entry is sorted by showLevel as in the one-type grid and then returns.
            // Later entries in the array are not shown, and the delayed sound is not started.
            if (type[i] == 30)
            {
                List<s_t_item> items = new List<s_t_item>();
                for (int k = 0; k < itemIdList.Count; k++)
                {
                    s_t_item item = game_data._instance.get_t_item(itemIdList[k]);
                    items.Add(item);
                }
                items.Sort((x,y) => x.showLevel.CompareTo(y.showLevel));
                for (int m = 0; m < items.Count; m++)
                {
                    s_t_item item = items[m];
                    GameObject cell = UnityEngine.Object.Instantiate<GameObject>(this.m_pack_res);
                    cell.transform.name = item.id.ToString();
                    cell.transform.parent = this.m_root.transform;
                    cell.transform.localPosition = this.m_pos[num];
                    cell.transform.localScale = new Vector3(1f, 1f, 1f);
                    cell.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                    cell.SetActive(true);
                    cell.GetComponent<pack_res>().init(item.id, num);
                    if (num / this.m_HmaxCount < 5)
                    {
                        cell.GetComponent<UISprite>().alpha = 0f;
                        sys._instance.add_pos_anim(cell, 0.6f, new Vector3(0f, 100f, 0f), num * 0.1f);
                        sys._instance.add_alpha_anim(cell, 0.6f, 0f, 1f, num * 0.1f);
                    }
                    num++;
                }
                Resources.UnloadUnusedAssets();
                items.Clear();
                return;
            }
            else
            {
                for (int n = 0; n < itemIdList.Count; n++)
                {
                    int id = itemIdList[n];
                    s_t_item item = game_data._instance.get_t_item(id);
                    // Only the recharge filter and the two skipped ids apply here; the source and
                    // review filters of the one-type grid are not used.
                    if ((type[i] == eBoothType.recharge) && (item.type_ex != 1))
                    {
                        continue;
                    }
                    if ((id == 2000001) || (id == 2100001))
                    {
                        continue;
                    }
                    GameObject cell = UnityEngine.Object.Instantiate<GameObject>(this.m_pack_res);
                    cell.transform.name = item.id.ToString();
                    cell.transform.parent = this.m_root.transform;
                    cell.transform.localPosition = this.m_pos[num];
                    cell.transform.localScale = new Vector3(1f, 1f, 1f);
                    cell.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                    cell.SetActive(true);
                    cell.GetComponent<pack_res>().init(item.id, num);
                    if (num / this.m_HmaxCount < 5)
                    {
                        cell.GetComponent<UISprite>().alpha = 0f;
                        sys._instance.add_pos_anim(cell, 0.6f, new Vector3(0f, 100f, 0f), num * 0.1f);
                        sys._instance.add_alpha_anim(cell, 0.6f, 0f, 1f, num * 0.1f);
                    }
                    num++;
                }
            }
        }
        base.StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f, () => sys._instance.play_sound("sound/Others/Page Jump-1")));
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Builds the apparel grid for one type with initC, the apparel cell prefab and itemScale,
    /// placing rows 180 units apart. Slots are laid out in whole rows, as in show_type.
    /// </summary>
    public void show_typeApparel(int type)
    {
        ShopManager._instance.setStartType(type);
        this.m_root.SetActive(true);
        if (this.m_root.GetComponent<SpringPanel>() != null)
        {
            this.m_root.GetComponent<SpringPanel>().enabled = false;
        }
        sys._instance.remove_child(this.m_root);
        this.initC();
        int num = 0;
        List<int> itemIdList = game_data._instance.get_itemList(type);
        this.m_pos.Clear();
        int row = 0;
        int index = 0;
        while (index < itemIdList.Count)
        {
            for (int i = 0; i < this.m_HmaxCount; i++)
            {
                this.m_pos.Add(new Vector3(this.m_offsetX * i, -180 * row, 0f));
                index++;
            }
            row++;
        }

        for (int j = 0; j < itemIdList.Count; j++)
        {
            s_t_item item = game_data._instance.get_t_item(itemIdList[j]);
            // Only the recharge and review filters apply. Items with source 0, and the two ids
            // that show_type skips, are shown here.
            if ((type == eBoothType.recharge) && (item.type_ex != 1))
            {
                continue;
            }
            if ((game_data._instance.m_review == 1) && (item.isSexy > 0))
            {
                continue;
            }
            GameObject cell = UnityEngine.Object.Instantiate<GameObject>(this.m_packApparel_res);
            cell.transform.name = item.id.ToString();
            cell.transform.parent = this.m_root.transform;
            cell.transform.localPosition = this.m_pos[num];
            cell.transform.localScale = this.itemScale;
            cell.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            cell.SetActive(true);
            cell.GetComponent<pack_res>().init(item.id, num);
            // Unlike the other grids, this counts cells rather than rows, so only the first five
            // cells animate.
            if (num < 5)
            {
                cell.GetComponent<UISprite>().alpha = 0f;
                sys._instance.add_pos_anim(cell, 0.6f, new Vector3(0f, 100f, 0f), num * 0.1f);
                sys._instance.add_alpha_anim(cell, 0.6f, 0f, 1f, num * 0.1f);
            }
            num++;
        }
        base.StartCoroutine(sys._instance.DelayFunc(0.2f, () => sys._instance.play_sound("sound/Others/Page Jump-1")));
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// With ManagerCtrl present, this shows the recharge type through the multi-type grid, which
    /// hides the tabs. Otherwise it acts as a click on the tab at "select/8", so that child must
    /// exist.
    /// </summary>
    public void showRecharge()
    {
        if (ManagerCtrl._instance != null)
        {
            this.m_boothRoot.SetActive(false);
            this.m_root.SetActive(true);
            this.show_type(new int[] { eBoothType.recharge });
        }
        else
        {
            this.select(base.transform.Find("select/8").gameObject);
        }
    }

    private void Start()
    {
        cmessage_center._instance.add_handle(this);
    }

    public void UpdateDia()
    {
        this.m_gold.text = game_player._instance.get_gold().ToString();
        this.m_dia.text = game_player._instance.get_dia().ToString();
    }

    /// <summary>
    /// Always rebuilds with the apparel layout, whatever m_IsApparel holds, and then refreshes the
    /// currency labels.
    /// </summary>
    public void UpdateShowType()
    {
        this.show_typeApparel(this.m_type);
        this.UpdateDia();
    }

    /// <summary>
    /// Rebuilds the stored type with the layout of the page that is open.
    /// </summary>
    void IMessage.message(s_message message)
    {
        // Other message types are ignored.
        if (message.m_type == "Open_show_type")
        {
            if (this.m_IsApparel)
            {
                this.show_typeApparel(this.m_type);
            }
            else
            {
                this.show_type(this.m_type);
            }
        }
    }

    /// <summary>
    /// Network messages are ignored.
    /// </summary>
    void IMessage.net_message(s_net_message message)
    {
    }
}
