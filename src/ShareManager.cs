using UnityEngine;

/// <summary>
/// The import and share panels for makeup or pose files; m_type says which kind is shown.
/// </summary>
public class ShareManager : CalledPage {

	public static ShareManager _instance;
	public GameObject m_importPanel;
	public GameObject m_sharePanel;
	public eFileType m_type;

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
		open_page (CallTarget, panel);
	}

	void click(GameObject obj)
	{
		if (obj.name == "close") {
			close_page (m_importPanel);
			m_sharePanel.SetActive (false);
		}
	}
}
