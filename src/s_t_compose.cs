/// <summary>
/// Compose table row: a produced thing, its up to five demands (item id and count), its name and
/// luck language keys; tag 200 keeps it out of the showroom.
/// </summary>
public class s_t_compose
{
    public int id;
    public int tag;
    public int demand_0;
    public int demand_1;
    public int demand_2;
    public int demand_3;
    public int demand_4;
    public int value_0;
    public int value_1;
    public int value_2;
    public int value_3;
    public int value_4;
    public string key;
    public string luckType;
}
