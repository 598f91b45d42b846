using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shop screen. m_boothRoot holds the category tabs and m_root holds the scrolling item grid. Both
/// are rebuilt by removing all children and instantiating prefabs again.
/// </summary>
public class shop_gui : MonoBehaviour, IMessage
{
    private List<Vector3> m_pos = new List<Vector3>();
    private int m_sz_select = 1;
    private int m_tp_select = 1;
    private Color m_gray = new Color(168f / 255f, 169f / 255f, 171f / 255f, 1f);
    private List<sBoothTypes> BoothTypesList = new List<sBoothTypes>();
    private int m_type = 1;
    public GameObject m_boothRes;
    public GameObject m_boothRoot;
    public GameObject m_pack_res;
    public GameObject m_packSlogan_res;
    public GameObject m_packApparel_res;
    public GameObject m_root;
    public GameObject m_drag_view;
    public string m_callName;
    public float m_offsetX = 143f;
    private bool m_bIsDressPart;
    private int m_HmaxCount;
    private Vector3 itemScale = Vector3.one;
    public UILabel m_gold;
    public UILabel m_dia;
    private bool m_bIsInit;
    private bool m_IsApparel;
    public GameObject m_selectedType;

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
    /// Lays out the standard grid. The column count is the drag width divided by 143, and the
    /// leftover width is spread across the columns. For example, a 1280 wide view gives a drag
    /// width of 1120, which is 7 columns. Then 1120 - 7*140 = 140, and 140/7 = 20, so the column
    /// step is 138 + 20 = 158.
    /// </summary>
    private void init()
    {
        float num1 = sys._instance.m_phoneViewWid;
        float num2 = 834.24f;
        // ScreenRatio 189 gets its own offsets and panel rect. Every other ratio uses the else
        // branch.
        if (UIManager._instance.ScreenRatio() == 0xbd)
        {
            this.m_root.transform.localPosition = new Vector3(175f - (num1 / 2f), 0f, 0f);
            this.m_root.GetComponent<UIPanel>().clipOffset = new Vector2(num1 * 0.5f, 0f);
            this.m_root.GetComponent<UIPanel>().SetRect(0f, (num2 * -0.5f) + 30f, num1, num2 - 30f);
        }
        else
        {
            this.m_root.transform.localPosition = new Vector3(192f - (num1 / 2f), 0f, 0f);
            this.m_root.GetComponent<UIPanel>().clipOffset = new Vector2(num1 * 0.5f, 0f);
            this.m_root.GetComponent<UIPanel>().SetRect(-50f, (num2 * -0.5f) + 35f, num1, num2 - 30f);
        }
        this.m_drag_view.transform.localPosition = new Vector3(110f - (num1 / 2f), this.m_root.transform.localPosition.y, 0f);
        // Integer division throughout, so a drag width under 143 gives zero columns. The later
        // divisions by m_HmaxCount would then fail.
        int num3 = (int)(num1 - 160f);
        int num4 = 0x343;
        this.m_drag_view.GetComponent<UISprite>().width = num3;
        this.m_drag_view.GetComponent<UISprite>().height = num4;
        this.m_drag_view.GetComponent<BoxCollider>().size = new Vector2((float)num3, (float)num4);
        this.m_drag_view.GetComponent<BoxCollider>().center = new Vector2((float)(num3 / 2), (float)(num4 / -2));
        // num5 and num6 are computed but not used.
        int num5 = ((int)num2) - 0x69 - 20;
        int num6 = num5 / 0xd6;
        this.m_HmaxCount = num3 / 0x8f;
        this.m_offsetX = 0x8a + ((num3 - (this.m_HmaxCount * 0x8c)) / this.m_HmaxCount);
    }

    /// <summary>
    /// Layout for the multi-type view (show_type with an array). Columns are 145 wide here. For
    /// example, w = 1000 gives 6 columns, 1000 - 6*143 = 142, 142/6 = 23, so the step is 145 + 23 =
    /// 168.
    /// </summary>
    private void initB()
    {
        float num1 = sys._instance.m_phoneViewWid;
        float num2 = 834.24f;
        this.m_root.GetComponent<UIPanel>().SetRect(0f, (num2 * -0.5f) + 30f, num1, num2 - 30f);
        int w = 0;
        if (UIManager._instance.ScreenRatio() == 0xbd)
        {
            this.m_root.transform.localPosition = new Vector3(-((num1 - 28f) / 2f), 0f, 0f);
            this.m_root.GetComponent<UIPanel>().clipOffset = new Vector2((num1 - 28f) * 0.5f, 0f);
            this.m_drag_view.transform.localPosition = new Vector3(-((num1 - 20f) / 2f), this.m_root.transform.localPosition.y, 0f);
            w = (int)(num1 - 20f);
        }
        else
        {
            this.m_root.transform.localPosition = new Vector3((-num1 / 2f) + 34f, 0f, 0f);
            this.m_root.GetComponent<UIPanel>().clipOffset = new Vector2((num1 - 34f) * 0.5f, 0f);
            this.m_drag_view.transform.localPosition = new Vector3(-((num1 - 20f) / 2f), this.m_root.transform.localPosition.y, 0f);
            w = (int)(num1 - 50f);
        }
        int num4 = 0x343;
        this.m_drag_view.GetComponent<UISprite>().width = w;
        this.m_drag_view.GetComponent<UISprite>().height = num4;
        // The collider uses the full view width, while the sprite uses the narrower w.
        this.m_drag_view.GetComponent<BoxCollider>().size = new Vector2(num1, (float)num4);
        this.m_drag_view.GetComponent<BoxCollider>().center = new Vector2(num1 / 2f, (float)(num4 / -2));
        this.m_HmaxCount = w / 0x91;
        this.m_offsetX = 0x91 + ((w - (this.m_HmaxCount * 0x8f)) / this.m_HmaxCount);
    }

    /// <summary>
    /// Apparel layout with 290-wide cells. The column count is clamped to at least 1, so narrow
    /// screens still get a single column.
    /// </summary>
    private void initC()
    {
        float num1 = sys._instance.m_phoneViewWid;
        float num2 = 834.24f;
        if (UIManager._instance.ScreenRatio() == 0xbd)
        {
            this.m_root.transform.localPosition = new Vector3(175f - (num1 / 2f), 0f, 0f);
            this.m_root.GetComponent<UIPanel>().clipOffset = new Vector2(num1 * 0.45f, 0f);
            this.m_root.GetComponent<UIPanel>().SetRect(0f, (num2 * -0.5f) + 35f, num1, num2 - 30f);
        }
        else if (UIManager._instance.ScreenRatio() == 0x6d9c0)
        {
            this.m_root.transform.localPosition = new Vector3(168f - (num1 / 2f), 0f, 0f);
            this.m_root.GetComponent<UIPanel>().clipOffset = new Vector2(num1 * 0.5f, 0f);
            this.m_root.GetComponent<UIPanel>().SetRect(-50f, (num2 * -0.5f) + 35f, num1 + 20f, num2 - 30f);
            // Ratio 448960 also shrinks apparel cells to 90 percent.
            this.itemScale = new Vector3(0.9f, 0.9f, 0.9f);
        }
        else
        {
            this.m_root.transform.localPosition = new Vector3(205f - (num1 / 2f), 0f, 0f);
            this.m_root.GetComponent<UIPanel>().clipOffset = new Vector2(num1 * 0.5f, 0f);
            this.m_root.GetComponent<UIPanel>().SetRect(-50f, (num2 * -0.5f) + 35f, num1 + 20f, num2 - 30f);
        }
        this.m_drag_view.transform.localPosition = new Vector3(110f - (num1 / 2f), this.m_root.transform.localPosition.y, 0f);
        int num3 = (int)(num1 - 160f);
        int num4 = 0x2fd;
        this.m_drag_view.GetComponent<UISprite>().width = num3;
        this.m_drag_view.GetComponent<UISprite>().height = num4;
        this.m_drag_view.GetComponent<BoxCollider>().size = new Vector2((float)num3, (float)num4);
        this.m_drag_view.GetComponent<BoxCollider>().center = new Vector2((float)(num3 / 2), (float)(num4 / -2));
        this.m_HmaxCount = num3 / 0x122;
        if (this.m_HmaxCount <= 0)
        {
            this.m_HmaxCount = 1;
        }
        // For example, num3 = 1120 gives 3 columns, 1120 - 900 = 220, 220/3 = 73, so the step is
        // 300 + 73 = 373.
        this.m_offsetX = 0x12c + ((num3 - (this.m_HmaxCount * 300)) / this.m_HmaxCount);
    }

    /// <summary>
    /// Rebuilds the tab column in list order, 80 units apart. The type argument is unused, and the
    /// first shown tab is always marked as selected.
    /// </summary>
    public void initBoothType(List<sBoothTypes> boothType, int type, bool isCollider = true)
    {
        this.m_boothRoot.SetActive(true);
        sys._instance.remove_child(this.m_boothRoot);
        int num = 0;
        int item = type;
        foreach (sBoothTypes types in boothType)
        {
            // Type 2 tabs are hidden while m_review is 1. Skipped tabs do not advance num, so no
            // gap is left.
            if ((types.iType == 2) && (game_data._instance.m_review == 1))
            {
                continue;
            }
            GameObject obj2 = UnityEngine.Object.Instantiate<GameObject>(this.m_boothRes);
            obj2.transform.parent = this.m_boothRoot.transform;
            obj2.transform.localPosition = new Vector3(0f, (float)(10 - (80 * num)), 0f);
            obj2.transform.localEulerAngles = Vector3.zero;
            obj2.transform.localScale = Vector3.one;
            // The tab's name holds its type number. select parses it back with int.Parse, so it
            // must stay numeric.
            obj2.transform.name = types.iType.ToString();
            obj2.SetActive(true);
            obj2.transform.Find("Label").GetComponent<UILabel>().text = types.sName;
            if (!isCollider)
            {
                obj2.GetComponent<BoxCollider>().enabled = false;
            }
            if (num == 0)
            {
                this.m_selectedType = obj2;
                obj2.transform.GetComponent<UISprite>().spriteName = "ctg_ui_026";
            }
            num++;
        }
    }

    private sBoothTypes getBoothTarget(string name, int type, int exType = 0)
    {
        return new sBoothTypes { sName = name, iType = type, iExType = exType };
    }

    /// <summary>
    /// Restores a tab to its unselected look and makes it clickable again.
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

    public void OnEnable()
    {
        this.UpdateDia();
    }

    /// <summary>
    /// Tabs are built before the object is activated and the grid filled.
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

    public void close_shop()
    {
        base.gameObject.SetActive(false);
        sys._instance.remove_child(this.m_root);
        sys._instance.remove_child(this.m_boothRoot);
    }

    /// <summary>
    /// The selected tab's button and collider are disabled so it cannot be re-clicked. The previous
    /// tab is restored first.
    /// </summary>
    private void select(GameObject obj)
    {
        if ((bool) this.m_selectedType)
        {
            this.normal(this.m_selectedType);
        }
        obj.GetComponent<UIButton>().enabled = false;
        obj.GetComponent<UISprite>().spriteName = "ctg_ui_026";
        obj.GetComponent<BoxCollider>().enabled = false;
        this.m_selectedType = obj;
        // Resets the grid's vertical scroll before the new category is drawn.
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
    /// SpringPanel is stopped before the children are cleared, so a running scroll animation does
    /// not keep moving the rebuilt grid.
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
        int num2 = 0;
        int index = 0;
        // Slots are added a full row at a time, so m_pos can exceed the item count by up to
        // m_HmaxCount - 1. This leaves room for every item.
        while (index < itemIdList.Count)
        {
            for (int i = 0; i < this.m_HmaxCount; i++)
            {
                this.m_pos.Add(new Vector3(this.m_offsetX * i, (float)(-214 * num2), 0f));
                index++;
            }
            num2++;
        }
        // Type 30 skips all filters and orders items by showLevel ascending.
        if (type == 30)
        {
            List<s_t_item> list2 = new List<s_t_item>();
            for (int j = 0; j < itemIdList.Count; j++)
            {
                s_t_item item = game_data._instance.get_t_item(itemIdList[j]);
                list2.Add(item);
            }
            list2.Sort((x,y) => x.showLevel.CompareTo(y.showLevel));
            for (int k = 0; k < list2.Count; k++)
            {
                s_t_item item2 = list2[k];
                GameObject obj2 = UnityEngine.Object.Instantiate<GameObject>(this.m_pack_res);
                obj2.transform.name = item2.id.ToString();
                obj2.transform.parent = this.m_root.transform;
                obj2.transform.localPosition = this.m_pos[num];
                obj2.transform.localScale = new Vector3(1f, 1f, 1f);
                obj2.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                obj2.SetActive(true);
                obj2.GetComponent<pack_res>().init(item2.id, num);
                // Only the first five rows fade and slide in, each item delayed 0.1s more than the
                // one before. Item 12 starts after 1.2s.
                int num4 = num / this.m_HmaxCount;
                if (num4 < 5)
                {
                    obj2.GetComponent<UISprite>().alpha = 0f;
                    sys._instance.add_pos_anim(obj2, 0.6f, new Vector3(0f, 100f, 0f), ((float) num) * 0.1f);
                    sys._instance.add_alpha_anim(obj2, 0.6f, 0f, 1f, ((float) num) * 0.1f);
                }
                num++;
            }
            list2.Clear();
        }
        else
        {
            for (int m = 0; m < itemIdList.Count; m++)
            {
                int n = itemIdList[m];
                s_t_item test2 = game_data._instance.get_t_item(n);
                // Type 8 shows only items with type_ex 1. Other types skip items with source 0,
                // and review mode hides sexy items.
                if ((type == 8) && (test2.type_ex != 1))
                {
                    continue;
                }
                if ((test2.source == 0) && (type != 8))
                {
                    continue;
                }
                if ((game_data._instance.m_review == 1) && (test2.isSexy > 0))
                {
                    continue;
                }
                // These two ids are always excluded from the grid.
                if ((n == 0x1e8481) || (n == 0x200b21))
                {
                    continue;
                }
                // The owned count is fetched but not used.
                int itemNum = game_player._instance.get_item_num(n.ToString());
                GameObject obj3 = UnityEngine.Object.Instantiate<GameObject>(this.m_pack_res);
                obj3.transform.name = test2.id.ToString();
                obj3.transform.parent = this.m_root.transform;
                obj3.transform.localPosition = this.m_pos[num];
                obj3.transform.localScale = new Vector3(1f, 1f, 1f);
                obj3.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                obj3.SetActive(true);
                obj3.GetComponent<pack_res>().init(test2.id, num);
                int num6 = num / this.m_HmaxCount;
                if (num6 < 5)
                {
                    obj3.GetComponent<UISprite>().alpha = 0f;
                    sys._instance.add_pos_anim(obj3, 0.6f, new Vector3(0f, 100f, 0f), ((float) num) * 0.1f);
                    sys._instance.add_alpha_anim(obj3, 0.6f, 0f, 1f, ((float) num) * 0.1f);
                }
                num++;
            }
        }
        base.StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f, () => sys._instance.play_sound("sound/Others/Page Jump-1")));
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Shows several types stacked in one grid, with the tab column hidden. Row counting continues
    /// across types.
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
        int num2 = 0;
        for (int i = 0; i < type.Length; i++)
        {
            List<int> itemIdList = game_data._instance.get_itemList(type[i]);
            int index = 0;
            while (index < itemIdList.Count)
            {
                for (int j = 0; j < this.m_HmaxCount; j++)
                {
                    this.m_pos.Add(new Vector3(this.m_offsetX * j, (float)(-214 * num2), 0f));
                    index++;
                    // Unlike the single-type view, a row stops at the last item, so the next type
                    // starts on a new row.
                    if (index >= itemIdList.Count)
                    {
                        break;
                    }
                }
                num2++;
            }
            if (type[i] == 30)
            {
                List<s_t_item> list2 = new List<s_t_item>();
                for (int k = 0; k < itemIdList.Count; k++)
                {
                    s_t_item item2 = game_data._instance.get_t_item(itemIdList[k]);
                    list2.Add(item2);
                }
                list2.Sort((x,y) => x.showLevel.CompareTo(y.showLevel));
                for (int m = 0; m < list2.Count; m++)
                {
                    s_t_item item3 = list2[m];
                    GameObject obj2 = UnityEngine.Object.Instantiate<GameObject>(this.m_pack_res);
                    obj2.transform.name = item3.id.ToString();
                    obj2.transform.parent = this.m_root.transform;
                    obj2.transform.localPosition = this.m_pos[num];
                    obj2.transform.localScale = new Vector3(1f, 1f, 1f);
                    obj2.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                    obj2.SetActive(true);
                    obj2.GetComponent<pack_res>().init(item3.id, num);
                    int num7 = num / this.m_HmaxCount;
                    if (num7 < 5)
                    {
                        obj2.GetComponent<UISprite>().alpha = 0f;
                        sys._instance.add_pos_anim(obj2, 0.6f, new Vector3(0f, 100f, 0f), ((float) num) * 0.1f);
                        sys._instance.add_alpha_anim(obj2, 0.6f, 0f, 1f, ((float) num) * 0.1f);
                    }
                    num++;
                }
                Resources.UnloadUnusedAssets();
                list2.Clear();
                // Returns right after a type 30 block, so later types and the page sound are
                // skipped.
                return;
            }
            else
            {
                for (int n = 0; n < itemIdList.Count; n++)
                {
                    int num9 = itemIdList[n];
                    s_t_item item4 = game_data._instance.get_t_item(num9);
                    if ((type[i] == 8) && (item4.type_ex != 1))
                    {
                        continue;
                    }
                    if ((num9 == 0x1e8481) || (num9 == 0x200b21))
                    {
                        continue;
                    }
                    int num10 = game_player._instance.get_item_num(num9.ToString());
                    GameObject obj3 = UnityEngine.Object.Instantiate<GameObject>(this.m_pack_res);
                    obj3.transform.name = item4.id.ToString();
                    obj3.transform.parent = this.m_root.transform;
                    obj3.transform.localPosition = this.m_pos[num];
                    obj3.transform.localScale = new Vector3(1f, 1f, 1f);
                    obj3.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                    obj3.SetActive(true);
                    obj3.GetComponent<pack_res>().init(item4.id, num);
                    int num11 = num / this.m_HmaxCount;
                    if (num11 < 5)
                    {
                        obj3.GetComponent<UISprite>().alpha = 0f;
                        sys._instance.add_pos_anim(obj3, 0.6f, new Vector3(0f, 100f, 0f), ((float) num) * 0.1f);
                        sys._instance.add_alpha_anim(obj3, 0.6f, 0f, 1f, ((float) num) * 0.1f);
                    }
                    num++;
                }
            }
        }
        base.StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f, () => sys._instance.play_sound("sound/Others/Page Jump-1")));
        Resources.UnloadUnusedAssets();
    }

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
        int num2 = 0;
        int index = 0;
        while (index < itemIdList.Count)
        {
            for (int i = 0; i < this.m_HmaxCount; i++)
            {
                // Apparel rows are 180 apart instead of 214.
                this.m_pos.Add(new Vector3(this.m_offsetX * i, (float)(-180 * num2), 0f));
                index++;
            }
            num2++;
        }

        for (int j = 0; j < itemIdList.Count; j++)
        {
            int num5 = itemIdList[j];
            s_t_item test2 = game_data._instance.get_t_item(num5);
            if ((type == 8) && (test2.type_ex != 1))
            {
                continue;
            }
            if ((game_data._instance.m_review == 1) && (test2.isSexy > 0))
            {
                continue;
            }
            int itemNum = game_player._instance.get_item_num(num5.ToString());
            GameObject obj2 = UnityEngine.Object.Instantiate<GameObject>(this.m_packApparel_res);
            obj2.transform.name = test2.id.ToString();
            obj2.transform.parent = this.m_root.transform;
            obj2.transform.localPosition = this.m_pos[num];
            obj2.transform.localScale = this.itemScale;
            obj2.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            obj2.SetActive(true);
            obj2.GetComponent<pack_res>().init(test2.id, num);
            // Here the fade applies to the first five items, not the first five rows.
            if (num < 5)
            {
                obj2.GetComponent<UISprite>().alpha = 0f;
                sys._instance.add_pos_anim(obj2, 0.6f, new Vector3(0f, 100f, 0f), ((float) num) * 0.1f);
                sys._instance.add_alpha_anim(obj2, 0.6f, 0f, 1f, ((float) num) * 0.1f);
            }
            num++;
        }
        base.StartCoroutine(sys._instance.DelayFunc(0.2f, () => sys._instance.play_sound("sound/Others/Page Jump-1")));
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// With ManagerCtrl present, shows type 8 in the multi-type layout. Otherwise it selects the
    /// tab object named select/8 under this transform.
    /// </summary>
    public void showRecharge()
    {
        if (ManagerCtrl._instance != null)
        {
            this.m_boothRoot.SetActive(false);
            this.m_root.SetActive(true);
            this.show_type(new int[] { 8 });
        }
        else
        {
            this.select(base.transform.Find("select/8").gameObject);
        }
    }

    /// <summary>
    /// Registered in Start and removed in OnDestroy, so messages arrive only while the object
    /// exists.
    /// </summary>
    private void Start()
    {
        cmessage_center._instance.add_handle(this);
    }

    /// <summary>
    /// Called on every enable so the balances are fresh each time the shop opens.
    /// </summary>
    public void UpdateDia()
    {
        this.m_gold.text = game_player._instance.get_gold().ToString();
        this.m_dia.text = game_player._instance.get_dia().ToString();
    }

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

    void IMessage.net_message(s_net_message message)
    {
    }
}
