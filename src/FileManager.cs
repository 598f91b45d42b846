using UnityEngine;

/// <summary>
/// Holds the save dialog and the file folder page for makeup and pose files.
/// </summary>
public class FileManager : MonoBehaviour {

	public static FileManager _instance;
	public save_file m_save;
	public file_folder m_folder;

	void Awake()
	{
		if (_instance == null) {
			_instance = this;
		}
	}
}
