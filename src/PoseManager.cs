using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// Pose mode: the edit and expression panels, and the character's pose controls (m_joints).
/// </summary>
public class PoseManager : MonoBehaviour {

	public static PoseManager _instance;
	public GameObject m_editPanel;
	public GameObject m_expressionPanel;
	public int m_expressionIndex;
	public List<pose_value> m_joints = new List<pose_value> ();

	void Awake()
	{
		if (_instance == null) {
			_instance = this;
		}
	}

	public void openEditPanel()
	{
		m_editPanel.SetActive (true);
	}

	/// <summary>
	/// index is the expression tab the panel opens on.
	/// </summary>
	public void openExpressionPanel(int index)
	{
		m_expressionIndex = index;
		m_expressionPanel.SetActive (true);
	}

	/// <summary>
	/// Puts every joint back to its rest pose: reset() recomputes m_add from its ranges.
	/// </summary>
	public void init()
	{
		for (int i = 0; i < m_joints.Count; ++i) {
			m_joints [i].reset ();
			m_joints [i].m_obj.localEulerAngles = m_joints [i].m_base + m_joints [i].m_add;
		}
	}
}
