using UnityEngine;

/// <summary>
/// Opens the main page once a scene or the start of the day hands control back to it.
/// </summary>
public class main_gui : MonoBehaviour
{
    public static main_gui _instance;
    // The main page's gui (TrainMainPage.m_gui).
    public GameObject m_gui;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void OpenMainVive()
    {
        m_gui.SetActive(true);
    }
}
