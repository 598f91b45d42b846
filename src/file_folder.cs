using UnityEngine;

/// <summary>
/// The folder page listing saved makeup or pose files; m_type says which kind it is showing.
/// </summary>
public class file_folder : MonoBehaviour {

	public GameObject m_gui;
	public eFileType m_type;
	GameObject m_callTarget;

	public void openFileFolder(eFileType type, GameObject CallTarget)
	{
		m_type = type;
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
