/*
 * Plain record for one booth entry: key, label text and sprite name.
 */
using UnityEngine;

public class HoldingBoothTypes  {
    public string iIndex;
    public string iName;
    public string iIcon;

    public HoldingBoothTypes()
    {
    }

}
