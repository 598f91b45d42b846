using UnityEngine;

using System;
using System.IO;

/// <summary>
/// Photo mode: the camera page, the picture taken with bt_photo (shown in m_photoView) and saving
/// it as a PNG in the persistent folder, named Girl_yyyy-MM-dd_HH-mm-ss.png as the album reads it.
/// </summary>
public class PhotoManager : CalledPage {

	public static PhotoManager _instance;
	public GameObject m_gui;
	public PhotoView m_photoView;

	void Awake()
	{
		if (_instance == null) {
			_instance = this;
		}
	}

	/// <summary>
	/// A null caller keeps the earlier one, so returning from the photo view leaves it unchanged.
	/// </summary>
	public void openPhotoCam(GameObject callTarget)
	{
		open_page (callTarget, m_gui);
	}

	/// <summary>
	/// Shows the caller once and forgets it, so a later close with no caller shows nothing stale.
	/// </summary>
	public void closeCam()
	{
		m_gui.SetActive (false);
		if (m_callTarget) {
			m_callTarget.SetActive (true);
		}
		m_callTarget = null;
	}

	void click(GameObject obj)
	{
		if (obj.name == "bt_photo") {
			// There is no renderer here, so the picture is a blank one of the screen's size.
			Texture2D tex = new Texture2D (Screen.width, Screen.height);
			m_gui.SetActive (false);
			m_photoView.gameObject.SetActive (true);
			m_photoView.ShowPhoto (tex);
		} else if (obj.name == "close") {
			closeCam ();
		}
	}

	public void SaveAccountDataToPhoto(Texture2D tex)
	{
		string folder = Application.persistentDataPath;
		Directory.CreateDirectory (folder);
		string path = Path.Combine (folder, "Girl_" + DateTime.Now.ToString ("yyyy-MM-dd_HH-mm-ss") + ".png");
		File.WriteAllBytes (path, tex.EncodeToPNG ());
		Debug.Log (path);
	}
}
