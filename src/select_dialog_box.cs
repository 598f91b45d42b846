using UnityEngine;

/// <summary>
/// A two-choice dialog: a title, a message and two buttons ("left", "right"), each running the
/// EventDelegate it was opened with after the dialog closes.
/// </summary>
public class select_dialog_box : MonoBehaviour {

	public static select_dialog_box _instance;
	public GameObject m_gui;
	public UILabel m_title;
	public UILabel m_message;
	public UILabel m_left;
	public UILabel m_right;
	EventDelegate m_leftEvent;
	EventDelegate m_rightEvent;

	void Awake()
	{
		if (_instance == null) {
			_instance = this;
		}
	}

	public void openSelectDialogBox(string title, string message, string left, string right, EventDelegate leftEvent, EventDelegate rightEvent)
	{
		m_title.text = title;
		m_message.text = message;
		m_left.text = left;
		m_right.text = right;
		m_leftEvent = leftEvent;
		m_rightEvent = rightEvent;
		m_gui.SetActive (true);
	}

	void click(GameObject obj)
	{
		if (obj.name == "left") {
			m_gui.SetActive (false);
			if (m_leftEvent != null) {
				m_leftEvent.Execute ();
			}
		} else if (obj.name == "right") {
			m_gui.SetActive (false);
			if (m_rightEvent != null) {
				m_rightEvent.Execute ();
			}
		}
	}
}
