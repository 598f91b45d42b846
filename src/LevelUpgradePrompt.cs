/*
 * Shows the rewards of a new level and, on confirm, can start that level's scene script.
 * ShowUpgradePrompt gathers the level's non-zero item ids, fills a grid with icon and name entries
 * and opens the panel. A click on "ok" closes the panel. If PlayScript holds at least two
 * comma-separated parts, it also posts a play_director message with the first two and closes the
 * holding pages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelUpgradePrompt : MonoBehaviour
{

	public static LevelUpgradePrompt _instance;
	private s_t_level m_level;
	public GameObject m_gui;
	public GameObject m_Grid;
	public GameObject m_item;
	public UILabel m_LevelNum;

	void Awake ()
	{
		// Keeps the first instance; later ones do not replace it.
		if (_instance == null) {
			_instance = this;
		}
	}

	void Start ()
	{
		m_level = new s_t_level ();
	}
	
	public void ShowUpgradePrompt (s_t_level new_level)
	{
		sys._instance.remove_child (m_Grid);
		// Stored before the empty check, so the level and the label update even when the method
		// returns early.
		m_level = new_level;
		m_LevelNum.text = game_data._instance.get_t_language ("level_up2") + " LV" + new_level.level.ToString ();

		List<int> items = new List<int> ();
		if (m_level.item_ID1 != 0) {
			items.Add (m_level.item_ID1);
		}
		if (m_level.item_ID2 != 0) {
			items.Add (m_level.item_ID2);
		}
		if (m_level.item_ID3 != 0) {
			items.Add (m_level.item_ID3);
		}
		if (m_level.item_ID4 != 0) {
			items.Add (m_level.item_ID4);
		}
		if (m_level.item_ID5 != 0) {
			items.Add (m_level.item_ID5);
		}

		// With no reward ids the panel is not opened and the grid stays empty.
		if (items.Count <= 0) {
			return;
		}

		m_gui.SetActive (true);

		for (int i = 0; i < items.Count; i++) {
			int temp_id = items [i];
			s_t_item temp = game_data._instance.get_t_item (temp_id);
			var tempItem = Instantiate (m_item);
			tempItem.transform.name = temp.id.ToString ();
			tempItem.transform.parent = m_Grid.transform;
			tempItem.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			tempItem.transform.localEulerAngles = new Vector3 (0, 0, 0);
	
			Texture icon = Resources.Load ("ui/icon/" + temp.icon) as Texture;
			tempItem.transform.Find ("icon").GetComponent<UITexture> ().mainTexture = icon;
			tempItem.transform.Find ("des").GetComponent<UILabel> ().text = temp.name;

			tempItem.SetActive (true);
		}
		// Enabled only after all entries have been added.
		m_Grid.transform.GetComponent<UIGrid> ().enabled = true;
	}


	void click (GameObject obj)
	{
		if (obj.name == "ok") {
			m_gui.SetActive (false);
			// 好感等级提升的剧情
			if (m_level.PlayScript != string.Empty && m_level.PlayScript != null) {
				
				string[] temp = m_level.PlayScript.Split (',');	
				// Only the first two parts are used; a single part posts nothing and leaves the
				// panel closed.
				if (temp.Length > 1) {
					TrainMainPage._instance.m_gui.SetActive (false);
					ManagerCtrl._instance.StopTimeUpdate ();
                    UnityEngine.Debug.Log("播放动作脚本  ： " + m_level.PlayScript);
					s_message temp_message = new s_message (); 
					temp_message.m_type = "play_director"; 
					temp_message.m_string.Add (temp [0]);
					temp_message.m_string.Add (temp [1]);
					cmessage_center._instance.add_message (temp_message); 

					HoldingPageManager._instance.CloseAllGui ();

				}
			
			}
		}

	}
}
	
public class s_t_level : IComparer<s_t_level>
{
	public int level;
	public int experience;
	public string PlayScript;
	public int item_ID1;
	public int item_ID2;
	public int item_ID3;
	public int item_ID4;
	public int item_ID5;

	public s_t_level ()
	{
	}


	public s_t_level (int level, int experience)
	{
		this.level = level;
		this.experience = experience;
	}

	/// <summary>
	/// Orders by experience alone, ascending; level plays no part.
	/// </summary>
	public int Compare (s_t_level x, s_t_level y)
	{//升序 
		return x.experience.CompareTo (y.experience);
	}

}
