using UnityEngine;

/// <summary>
/// The daily gift page. "ok" gives today's gift: it is recorded in PlayerPrefs, the main page's
/// gift button is hidden and the gift scene starts; the main page comes back when the scene ends
/// (ManagerCtrl.EndGiftsBehavior).
/// </summary>
public class GiftManagerPage : CalledPage {

	public static GiftManagerPage _instance;
	public GameObject m_gui;

	void Awake()
	{
		if (_instance == null) {
			_instance = this;
		}
	}

	public GameObject OpenGiftsGUI(GameObject CallTarget)
	{
		open_page (CallTarget, m_gui);
		return m_gui;
	}

	void click(GameObject obj)
	{
		if (obj.name == "ok") {
			PlayerPrefs.SetInt ("IsThereTodayGift", 1);
			s_message message = new s_message ();
			message.m_type = "Hide_GrftUI";
			cmessage_center._instance.add_message (message);
			m_gui.SetActive (false);
			ManagerCtrl._instance.StartGiftsBehavior ();
		} else if (obj.name == "close") {
			close_page (m_gui);
		}
	}
}
