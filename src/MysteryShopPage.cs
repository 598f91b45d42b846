using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Mystery shop page: shows its categories and items in a shop page of its own, and keeps the
/// categories it was opened with so it can open again with them.
/// </summary>
public class MysteryShopPage : MonoBehaviour
{
    public shop_gui m_shop;
    List<sBoothTypes> m_types;
    int m_startType;

    public void open_shop(List<sBoothTypes> boothType, int startType)
    {
        m_types = boothType;
        m_startType = startType;
        gameObject.SetActive(true);
        m_shop.open_shop(boothType, startType);
    }

    public void close_shop()
    {
        m_shop.close_shop();
        gameObject.SetActive(false);
    }

    public void UpdateMystrcalGUI()
    {
        open_shop(m_types, m_startType);
    }
}
