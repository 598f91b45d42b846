// Stands in for the NGUI UI kit's grid: when enabled it lays its active children out in rows.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;          // children per row; 0 puts them all on one row

    void OnEnable()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            int col = maxPerLine > 0 ? i % maxPerLine : i;
            int row = maxPerLine > 0 ? i / maxPerLine : 0;
            child.localPosition = new Vector3(col * cellWidth, -row * cellHeight, child.localPosition.z);
            i++;
        }
    }
}
