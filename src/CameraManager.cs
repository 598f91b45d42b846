using UnityEngine;

using System.Collections;

/// <summary>
/// Holds the room's cameras as children ("main_cam" the main one) and keeps one of them active.
/// </summary>
public class CameraManager : MonoBehaviour {

	public IEnumerator SelectMainCamera()
	{
		return SelectCamera ("main_cam");
	}

	/// <summary>
	/// An unknown name changes nothing.
	/// </summary>
	public IEnumerator SelectCamera(string name)
	{
		Transform cam = transform.Find (name);
		if (cam != null) {
			foreach (Transform child in transform) {
				child.gameObject.SetActive (child == cam);
			}
		}
		yield return null;
	}
}
