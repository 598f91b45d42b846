using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tab-separated table from Resources/text: the first line holds the column names and is
/// skipped, as are blank lines.
/// </summary>
public class dbc
{
    List<string[]> m_rows = new List<string[]>();

    public void load_txt(string name)
    {
        TextAsset asset = Resources.Load<TextAsset>("text/" + name);
        string[] lines = asset.text.Split('\n');
        m_rows.Clear();
        for (int i = 1; i < lines.Length; i++)
        {
            string line = lines[i].Replace("\r", string.Empty);
            if (line.Trim().Length == 0)
            {
                continue;
            }
            m_rows.Add(line.Split('\t'));
        }
    }

    public int get_y()
    {
        return m_rows.Count;
    }

    /// <summary>
    /// Cell x of row y; "" past the end of the row.
    /// </summary>
    public string get(int x, int y)
    {
        string[] row = m_rows[y];
        return x < row.Length ? row[x] : string.Empty;
    }
}
