/// <summary>
/// One shop category: a tab (sName, iType, iExType) or a select card (sName, sSlogan, icon,
/// index, itmeType, the item types it leads to).
/// </summary>
public class sBoothTypes
{
    public string sName;
    public string sSlogan;
    public string icon;
    public int index;
    public int iType;
    public int iExType;
    public int[] itmeType;
}
