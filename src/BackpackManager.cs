using UnityEngine;

/// <summary>
/// The backpack page: opened from the main page's bt_lockers, it hides its caller until closed.
/// </summary>
public class BackpackManager : MonoBehaviour {

	public static BackpackManager _instance;
	public GameObject m_gui;
	GameObject m_callTarget;

	void Awake()
	{
		if (_instance == null) {
			_instance = this;
		}
	}

	public GameObject openShopGUI(GameObject CallTarget)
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
