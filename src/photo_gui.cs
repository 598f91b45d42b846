/*
 * Builds a scrollable grid of item cells for one booth type, with a column of type tabs beside it.
 * Start and photo_page.openShopGUI both call open_shop with a single Pose tab of type 19, which
 * builds the tabs and then the grid. show_type clears the grid, fits it to the screen width
 * through init, lays out slot positions and spawns one cell per shown item. A close click or a
 * use_item message hides the shop and lets photo_page restore the screen that opened it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class photo_gui : MonoBehaviour, IMessage
{
	public GameObject m_boothRes;

	public GameObject m_boothRoot;

	public GameObject m_pack_res;

	public GameObject m_root;

	public GameObject m_drag_view;

	public string m_callName;

	/// <summary>
	/// Grid slot positions, filled in whole rows by show_type and indexed by the count of cells
	/// already placed.
	/// </summary>
	private List<Vector3> m_pos = new List<Vector3>();

	private int m_HmaxCount;

	/// <summary>
	/// Bottom gradient colour put back on a tab label when the tab is deselected.
	/// </summary>
	private Color m_gray = new Color(168f / 255f, 169f / 255f, 171f / 255f, 1f);

	public UILabel m_gold;

	public UILabel m_dia;

	/// <summary>
	/// Column spacing; init recomputes it so the columns fill the drag width.
	/// </summary>
	public float m_offsetX = 143f;

	public GameObject m_selectedType;

	private void Start()
	{
		float phoneViewWid = sys._instance.m_phoneViewWid;
		float height = 834.24f;
		this.m_root.GetComponent<UIPanel>().SetRect(0f, height * -0.5f, phoneViewWid, height);
		List<sBoothTypes> list = new List<sBoothTypes>();
		sBoothTypes poseType = new sBoothTypes();
		poseType.sName = "Pose";
		poseType.iType = 19;
		list.Add(poseType);
		this.open_shop(list, 19);
		// OnDestroy removes this registration.
		cmessage_center._instance.add_handle(this);
	}
    
    public void OnEnable()
    {
		// Gold and diamond labels refresh each time the object is enabled.
		this.m_gold.text = game_player._instance.get_gold().ToString();
		this.m_dia.text = game_player._instance.get_dia().ToString();
    }

    private void OnDestroy()
	{
		cmessage_center._instance.remove_handle(this);
	}

    /// <summary>
    /// Fits the grid to the screen width: the root and drag area start 110 units in from the left
    /// edge and the drag area takes the rest. For a width of 1000 the drag area is 890 wide, so
    /// 890/143 gives 6 columns.
    /// </summary>
    private void init()
	{
		float phoneViewWid = sys._instance.m_phoneViewWid;
		this.m_root.transform.localPosition = new Vector3(110f - phoneViewWid / 2f, 0f, 0f);
		this.m_root.GetComponent<UIPanel>().clipOffset = new Vector2(phoneViewWid * 0.5f, 0f);
		this.m_drag_view.transform.localPosition = new Vector3(110f - phoneViewWid / 2f, this.m_root.transform.localPosition.y, 0f);
		int dragWidth = (int)(phoneViewWid - 110f);
		int dragHeight = 835;
		this.m_drag_view.GetComponent<UISprite>().width = dragWidth;
		this.m_drag_view.GetComponent<UISprite>().height = dragHeight;
		this.m_drag_view.GetComponent<BoxCollider>().size = new Vector2(dragWidth, dragHeight);
		// A centre of half the size, below and right of the pivot, makes the collider hang from
		// its top-left corner.
		this.m_drag_view.GetComponent<BoxCollider>().center = new Vector2(dragWidth / 2, dragHeight / -2);
		this.m_HmaxCount = dragWidth / 143;
		// Spreads the leftover width evenly, e.g. a drag width of 500: 3 columns, 500-429=71,
		// 71/3=23, so cells sit 166 apart.
		this.m_offsetX = 143 + (dragWidth - this.m_HmaxCount * 143) / this.m_HmaxCount;
	}

	/// <summary>
	/// Rebuilds the grid for one type: removes old cells, reruns init, fetches item ids (type -1
	/// uses two fixed ids), then places a cell for each item that passes the filter.
	/// </summary>
	private void show_type(int type)
	{
		ShopManager._instance.setStartType(type);
		// Stops any spring motion left on the panel before its cells are replaced.
		if (this.m_root.GetComponent<SpringPanel>() != null)
		{
			this.m_root.GetComponent<SpringPanel>().enabled = false;
		}
		sys._instance.remove_child(this.m_root);
		this.init();
		int num = 0;
		List<int> list;
		if (type == -1)
		{
			list = new List<int>();
			list.Add(90001);
			list.Add(90002);
		}
		else
		{
			list = game_data._instance.get_itemList(type);
		}
		this.m_pos.Clear();
		int row = 0;
		int i = 0;
		// Fills whole rows, so slots can outnumber items: 7 items in 3 columns give 9 slots over 3
		// rows, each row 214 units lower.
		while (i < list.Count)
		{
			for (int j = 0; j < this.m_HmaxCount; j++)
			{
				this.m_pos.Add(new Vector3(this.m_offsetX * j, -214 * row, 0f));
				i++;
			}
			row++;
		}
		for (int k = 0; k < list.Count; k++)
		{
			int iItemID = list[k];
			s_t_item t_item = game_data._instance.get_t_item(iItemID);
			// Recharge keeps only type_ex 1 items, and when m_review is 1 items with isSexy
			// above zero are hidden.
			if ((type != eBoothType.recharge || t_item.type_ex == 1) && (game_data._instance.m_review != 1 || t_item.isSexy <= 0))
			{
				GameObject cell = UnityEngine.Object.Instantiate<GameObject>(this.m_pack_res);
				cell.name = t_item.id.ToString();
				cell.transform.parent = this.m_root.transform;
				// Slots are taken by num, not k, so filtered items leave no gaps.
				cell.transform.localPosition = this.m_pos[num];
				cell.transform.localScale = new Vector3(1f, 1f, 1f);
				cell.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				cell.SetActive(true);
				cell.GetComponent<pack_res>().init(t_item.id, num);
				// Only the first five rows animate in from alpha 0, each cell delayed by num * 0.1
				// s, so cell 10 starts after 1 s; later cells appear at once.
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

	private void click(GameObject obj)
	{
		if (obj.transform.name == "close")
		{
			this.close_shop();
		}
	}

	/// <summary>
	/// Restores a tab's unselected look: button, sprite and collider enabled, label gradient from
	/// white to m_gray.
	/// </summary>
	private void normal(GameObject obj)
	{
		obj.GetComponent<UIButton>().enabled = true;
		obj.GetComponent<UISprite>().enabled = true;
		obj.GetComponent<UIButton>().normalSprite = "ctg_ui_027";
		obj.GetComponent<UISprite>().spriteName = "ctg_ui_027";
		obj.GetComponent<BoxCollider>().enabled = true;
		obj.transform.Find("Label").GetComponent<UILabel>().applyGradient = true;
		obj.transform.Find("Label").GetComponent<UILabel>().gradientTop = Color.white;
		obj.transform.Find("Label").GetComponent<UILabel>().gradientBottom = this.m_gray;
	}

	private void showRecharge()
	{
		this.select(base.transform.Find("select/8").gameObject);
	}

	/// <summary>
	/// Resets the previous tab, disables obj's button and collider so it can't be clicked again,
	/// moves the root back to y 0 and shows the type parsed from obj's name, which initBoothType
	/// sets to the type number.
	/// </summary>
	private void select(GameObject obj)
	{
		if (this.m_selectedType)
		{
			this.normal(this.m_selectedType);
		}
		obj.GetComponent<UIButton>().enabled = false;
		obj.GetComponent<UISprite>().spriteName = "ctg_ui_027";
		obj.GetComponent<BoxCollider>().enabled = false;
		obj.transform.Find("Label").GetComponent<UILabel>().applyGradient = false;
		this.m_selectedType = obj;
		this.m_root.transform.localPosition = new Vector3(this.m_root.transform.localPosition.x, 0f);
		this.show_type(int.Parse(obj.name));
	}

	void IMessage.net_message(s_net_message message)
	{
	}

	/// <summary>
	/// Replaces the tab column with one tab per booth type, stacked 70 units apart from y 10.
	/// </summary>
	private void initBoothType(List<sBoothTypes> boothType, int type)
	{
		sys._instance.remove_child(this.m_boothRoot);
		int num = 0;
		foreach (sBoothTypes current in boothType)
		{
			GameObject tab = UnityEngine.Object.Instantiate<GameObject>(this.m_boothRes);
			tab.transform.parent = this.m_boothRoot.transform;
			tab.transform.localPosition = new Vector3(0f, 10 - 70 * num, 0f);
			tab.transform.localEulerAngles = Vector3.zero;
			tab.transform.localScale = Vector3.one;
			tab.name = current.iType.ToString();
			tab.SetActive(true);
			tab.transform.Find("Label").GetComponent<UILabel>().text = current.sName;
			// The first tab is always the one marked selected, whatever type is passed.
			if (num == 0)
			{
				this.m_selectedType = tab;
				tab.transform.GetComponent<UISprite>().enabled = false;
			}
			num++;
		}
	}

	public void open_shop(List<sBoothTypes> boothType, int startType)
	{
		// Tabs are built before the object is activated and the grid filled.
		this.initBoothType(boothType, startType);
		base.gameObject.SetActive(true);
		this.show_type(startType);
	}

	/// <summary>
	/// Hides the shop, removes its cells and tabs, then lets photo_page reactivate the calling
	/// screen.
	/// </summary>
	public void close_shop()
	{
		base.gameObject.SetActive(false);
		sys._instance.remove_child(this.m_root);
		sys._instance.remove_child(this.m_boothRoot);
		photo_page._instance.closeShopGUI();
	}

	void IMessage.message(s_message message)
	{
		// A hidden shop ignores use_item.
		if (base.gameObject.activeSelf && message.m_type == "use_item")
		{
			this.close_shop();
		}
	}
}
