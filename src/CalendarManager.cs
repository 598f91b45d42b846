using UnityEngine;

/// <summary>
/// The calendar page: shows the current game date (day DaysOfGameOperation) as yyyy/MM/dd.
/// </summary>
public class CalendarManager : MonoBehaviour {

	public static CalendarManager _instance;
	public GameObject m_gui;
	public UILabel m_date;
	GameObject m_callTarget;

	void Awake()
	{
		if (_instance == null) {
			_instance = this;
		}
	}

	public GameObject OpenCalendarPage(GameObject CallTarget)
	{
		if (CallTarget != null) {
			m_callTarget = CallTarget;
			m_callTarget.SetActive (false);
		}
		m_date.text = ManagerCtrl._instance.GetGameDate (PlayerPrefs.GetInt ("DaysOfGameOperation")).ToString ("yyyy/MM/dd");
		m_gui.SetActive (true);
		return m_gui;
	}

	void click(GameObject obj)
	{
		if (obj.name == "close") {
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
