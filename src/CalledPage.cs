using UnityEngine;

/// <summary>
/// A page opened over a caller: opening hides the caller, closing shows it again, or the main
/// training page when the page was opened with none.
/// </summary>
public class CalledPage : MonoBehaviour {

	protected GameObject m_callTarget;

	protected void open_page(GameObject CallTarget, GameObject page)
	{
		if (CallTarget != null) {
			m_callTarget = CallTarget;
			m_callTarget.SetActive (false);
		}
		page.SetActive (true);
	}

	protected void close_page(GameObject page)
	{
		// With no caller recorded, closing shows the main training page.
		if (m_callTarget) {
			m_callTarget.SetActive (true);
		} else {
			m_callTarget = TrainMainPage._instance.m_gui;
			m_callTarget.SetActive (true);
		}
		page.SetActive (false);
	}
}
