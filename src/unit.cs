using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A scene character: keeps which index of each part it wears.
/// </summary>
public class unit : MonoBehaviour
{
    // Worn parts: part name -> index.
    public Dictionary<string, int> m_parts = new Dictionary<string, int>();

    public void change_part(string part, int index)
    {
        m_parts[part] = index;
    }
}
