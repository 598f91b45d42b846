using UnityEngine;

/// <summary>
/// Makeup page; the shop shows its gui again when the makeup categories close.
/// </summary>
public class MakeupPage : MonoBehaviour
{
    public static MakeupPage _instance;
    public GameObject m_gui;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
}
