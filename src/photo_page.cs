/*
 * Handles the photo page's main buttons and the shop opened from it, keeping a static reference to
 * the first instance. Opening the shop hides the calling screen; closeShopGUI shows it again,
 * falling back to TrainMainPage's GUI and remembering it when none was recorded. Every click also
 * posts a Click_Any_Button message.
 */
using System.Collections.Generic;
using UnityEngine;

public class photo_page : MonoBehaviour
{
	public static photo_page _instance = null;

	public GameObject m_gui;

	public GameObject m_photo_gui;

	private GameObject m_callTarget;
	
	void Awake()
	{
		// Later instances leave _instance pointing at the first one.
		if (_instance == null)
		{
			_instance = this;
		}
	}

	private void click(GameObject obj)
	{
		if (obj.name == "bt_main")
		{
			s_message message = new s_message();
			message.m_type = "play_director";
			message.m_string.Add("Start_ViewMode");
			message.m_string.Add("ViewAction_close");
			cmessage_center._instance.add_message(message);
			this.m_gui.SetActive(false);
		}
		else if (obj.name == "bt_begin")
		{
			this.m_gui.SetActive(false);
			// Passing m_gui records it as the screen to restore on close.
			this.openShopGUI(this.m_gui);
		}
		else if (obj.name == "bt_cam")
		{
			PhotoManager._instance.openPhotoCam(this.m_gui);
		}
		else if (obj.name == "bt_FBAD")
		{
			ShopManager._instance.Primaryclothing(base.gameObject);
		}
		else if (obj.name == "bt_Attention")
		{
			Application.OpenURL(game_data._instance.m_AttentionURL);
		}
		// Sent after every branch, including names that match none.
		s_message clickMessage = new s_message();
		clickMessage.m_type = "Click_Any_Button";
		cmessage_center._instance.add_message(clickMessage);
	}

	public void openShopGUI(GameObject CallTarget = null)
	{
		if (CallTarget != null)
		{
			this.m_callTarget = CallTarget;
			this.m_callTarget.SetActive(false);
		}
		List<sBoothTypes> list = new List<sBoothTypes>();
		sBoothTypes poseType = new sBoothTypes();
		poseType.sName = "Pose";
		poseType.iType = 19;
		list.Add(poseType);
		this.m_photo_gui.GetComponent<photo_gui>().open_shop(list, 19);
	}

	public void closeShopGUI()
	{
		if (this.m_callTarget)
		{
			this.m_callTarget.SetActive(true);
		}
		else
		{
			this.m_callTarget = TrainMainPage._instance.m_gui;
			this.m_callTarget.SetActive(true);
		}
	}
}
