using UnityEngine;

/// <summary>
/// The folder page listing saved makeup or pose files; m_type says which kind it is showing.
/// </summary>
public class file_folder : CalledPage {

	public GameObject m_gui;
	public eFileType m_type;

	public void openFileFolder(eFileType type, GameObject CallTarget)
	{
		m_type = type;
		open_page (CallTarget, m_gui);
	}

	void click(GameObject obj)
	{
		if (obj.name == "close") {
			close_page (m_gui);
		}
	}
}
