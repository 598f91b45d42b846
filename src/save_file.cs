using UnityEngine;

/// <summary>
/// The save dialog for a makeup or a pose; m_type says which one it is showing. Each open method
/// takes one GameObject, as EventDelegate calls them by name with that one parameter.
/// </summary>
public class save_file : CalledPage {

	public static save_file _instance;
	public GameObject m_gui;
	public eFileType m_type;

	void Awake()
	{
		if (_instance == null) {
			_instance = this;
		}
	}

	public void openMakeupDialog(GameObject CallTarget)
	{
		m_type = eFileType.MAKEUP;
		open_page (CallTarget, m_gui);
	}

	public void openPoseDialog(GameObject CallTarget)
	{
		m_type = eFileType.POSE;
		open_page (CallTarget, m_gui);
	}

	void click(GameObject obj)
	{
		if (obj.name == "close") {
			close_page (m_gui);
		}
	}
}
