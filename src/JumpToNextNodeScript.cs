using UnityEngine;

/// <summary>
/// Confirm page for skipping to the next node of the day.
/// </summary>
public class JumpToNextNodeScript : MonoBehaviour
{
    public GameObject m_gui;

    public void openDialog()
    {
        m_gui.SetActive(true);
    }

    void click(GameObject obj)
    {
        if (obj.name == "ok")
        {
            m_gui.SetActive(false);
            ManagerCtrl._instance.JumpToNextNode();
        }
        else if (obj.name == "close")
        {
            m_gui.SetActive(false);
        }
    }
}
