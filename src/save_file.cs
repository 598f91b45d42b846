using UnityEngine;

/// <summary>
/// The save dialog for a makeup or a pose; m_type says which one it is showing. Each open method
/// takes one GameObject, as EventDelegate calls them by name with that one parameter.
/// </summary>
public class save_file : MonoBehaviour {

	public static save_file _instance;
	public GameObject m_gui;
	public eFileType m_type;
	GameObject m_callTarget;

	void Awake()
	{
		if (_instance == null) {
			_instance = this;
		}
	}

	public void openMakeupDialog(GameObject CallTarget)
	{
		m_type = eFileType.MAKEUP;
		open (CallTarget);
	}

	public void openPoseDialog(GameObject CallTarget)
	{
		m_type = eFileType.POSE;
		open (CallTarget);
	}

	void open(GameObject CallTarget)
	{
		if (CallTarget != null) {
			m_callTarget = CallTarget;
			m_callTarget.SetActive (false);
		}
		m_gui.SetActive (true);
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
