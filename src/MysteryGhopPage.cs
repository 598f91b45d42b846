using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Mystery shop page: keeps the categories it was opened with so it can open again with them.
/// </summary>
public class MysteryGhopPage : MonoBehaviour
{
    List<sBoothTypes> m_types;
    int m_startType;

    public void open_shop(List<sBoothTypes> boothType, int startType)
    {
        m_types = boothType;
        m_startType = startType;
        gameObject.SetActive(true);
    }

    public void close_shop()
    {
        gameObject.SetActive(false);
    }

    public void UpdateMystrcalGUI()
    {
        open_shop(m_types, m_startType);
    }
}
