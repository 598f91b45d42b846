/*
 * Displays a captured photo on a UI texture; save stores it through PhotoManager, and save or
 * close reopens the photo camera, hides this view and destroys the texture.
 */
using System;
using UnityEngine;

public class PhotoView : MonoBehaviour
{
	public UITexture m_tex;

	public void ShowPhoto(Texture2D photo)
	{
		// A null photo leaves the earlier texture shown.
		if (photo != null)
		{
			this.m_tex.mainTexture = photo;
		}
	}

	public void SetGiftPhoto(Texture photo)
	{
	}

	private void click(GameObject obj)
	{
		if (obj.name == "bt_seve")
		{
			PhotoManager._instance.SaveAccountDataToPhoto(this.m_tex.mainTexture as Texture2D);
			PhotoManager._instance.openPhotoCam(null);
			base.gameObject.SetActive(false);
			UnityEngine.Object.Destroy(this.m_tex.mainTexture);
		}
		else if (obj.name == "bt_share")
		{
        }
		else if (obj.name == "close")
		{
			PhotoManager._instance.openPhotoCam(null);
			base.gameObject.SetActive(false);
			UnityEngine.Object.Destroy(this.m_tex.mainTexture);
		}
	}
}
