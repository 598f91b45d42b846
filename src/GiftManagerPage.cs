using UnityEngine;

/// <summary>
/// The daily gift page. "ok" gives today's gift: it is recorded in PlayerPrefs, the main page's
/// gift button is hidden and the gift scene starts; the main page comes back when the scene ends
/// (ManagerCtrl.EndGiftsBehavior).
/// </summary>
public class GiftManagerPage : MonoBehaviour {

	public static GiftManagerPage _instance;
	public GameObject m_gui;
	GameObject m_callTarget;

	void Awake()
	{
		if (_instance == null) {
			_instance = this;
		}
	}

	public GameObject OpenGiftsGUI(GameObject CallTarget)
	{
		if (CallTarget != null) {
			m_callTarget = CallTarget;
			m_callTarget.SetActive (false);
		}
		m_gui.SetActive (true);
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
			// With no caller recorded, closing shows the main training page.
			if (m_callTarget) {
				m_callTarget.SetActive (true);
			} else {
				m_callTarget = TrainMainPage._instance.m_gui;
				m_callTarget.SetActive (true);
			}
			m_gui.SetActive (false);
		}
	}
}
