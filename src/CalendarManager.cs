using UnityEngine;

/// <summary>
/// The calendar page: shows the current game date (day DaysOfGameOperation) as yyyy/MM/dd.
/// </summary>
public class CalendarManager : CalledPage {

	public static CalendarManager _instance;
	public GameObject m_gui;
	public UILabel m_date;

	void Awake()
	{
		if (_instance == null) {
			_instance = this;
		}
	}

	public GameObject OpenCalendarPage(GameObject CallTarget)
	{
		m_date.text = ManagerCtrl._instance.GetGameDate (PlayerPrefs.GetInt ("DaysOfGameOperation")).ToString ("yyyy/MM/dd");
		open_page (CallTarget, m_gui);
		return m_gui;
	}

	void click(GameObject obj)
	{
		if (obj.name == "close") {
			close_page (m_gui);
		}
	}
}
