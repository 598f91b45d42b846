using UnityEngine;

/// <summary>
/// The backpack page: opened from the main page's bt_lockers, it hides its caller until closed. It
/// lists the owned items, recharge items aside; a cell's button opens the backpack dialog.
/// </summary>
public class BackpackManager : CalledPage {

	public static BackpackManager _instance;
	public GameObject m_gui;
	public GameObject m_root;
	// Inactive cell template: a pack_res whose child button sends its click here.
	public GameObject m_pack_res;
	public int m_HmaxCount = 7;
	public float m_offsetX = 143f;

	void Awake()
	{
		if (_instance == null) {
			_instance = this;
		}
	}

	public GameObject openShopGUI(GameObject CallTarget)
	{
		open_page (CallTarget, m_gui);
		show_items ();
		return m_gui;
	}

	void show_items()
	{
		sys._instance.remove_child (m_root);
		int i = 0;
		foreach (s_t_item item in game_data._instance.get_t_itemList ()) {
			if (item.type == eBoothType.recharge || game_player._instance.get_item_num (item.id.ToString ()) <= 0) {
				continue;
			}
			GameObject unit = Instantiate (m_pack_res);
			unit.transform.name = item.id.ToString ();
			unit.transform.parent = m_root.transform;
			unit.transform.localPosition = new Vector3 (m_offsetX * (i % m_HmaxCount), -214 * (i / m_HmaxCount), 0);
			unit.transform.localScale = Vector3.one;
			unit.SetActive (true);
			unit.GetComponent<pack_res> ().initGift (item, i, false);
			i++;
		}
	}

	void click(GameObject obj)
	{
		if (obj.name == "close") {
			close_page (m_gui);
		} else {
			// A cell's button: the cell is named with its item's id.
			s_t_item item = game_data._instance.get_t_item (int.Parse (obj.transform.parent.name));
			ShopManager._instance.m_buyDialog.openBackpackDialog (item, m_gui);
		}
	}
}
