using UnityEngine;

/// <summary>
/// The import and share panels for makeup or pose files; m_type says which kind is shown.
/// </summary>
public class ShareManager : MonoBehaviour {

	public static ShareManager _instance;
	public GameObject m_importPanel;
	public GameObject m_sharePanel;
	public eFileType m_type;
	GameObject m_callTarget;

	void Awake()
	{
		if (_instance == null) {
			_instance = this;
		}
	}

	public void openImportPanel(eFileType type, GameObject CallTarget)
	{
		open (type, CallTarget, m_importPanel);
	}

	public void openSharePanel(eFileType type, GameObject CallTarget)
	{
		open (type, CallTarget, m_sharePanel);
	}

	void open(eFileType type, GameObject CallTarget, GameObject panel)
	{
		m_type = type;
		if (CallTarget != null) {
			m_callTarget = CallTarget;
			m_callTarget.SetActive (false);
		}
		panel.SetActive (true);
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
			m_importPanel.SetActive (false);
			m_sharePanel.SetActive (false);
		}
	}
}
