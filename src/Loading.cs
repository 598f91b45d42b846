using UnityEngine;

/// <summary>
/// Loading overlay, shown while a scene loads or a store purchase is pending.
/// </summary>
public class Loading : MonoBehaviour
{
    public static Loading _instance;
    public GameObject m_gui;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void showGui()
    {
        m_gui.SetActive(true);
    }

    public void hideGui()
    {
        m_gui.SetActive(false);
    }
}
