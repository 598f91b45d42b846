/// <summary>
/// Item table row. value_0 holds a type's extra data: the diamonds of a recharge item, the
/// "group,name" script of a structure (type 30) or of a dress; value_2 the text shown while locked.
/// </summary>
public class s_t_item
{
    public int id;
    public int type;
    public int type_ex;
    public int source;
    public int isSexy;
    public int showLevel;
    public int goods;
    public int dia_cost;
    public string name;
    public string icon;
    public string text;
    public string value_0;
    public string value_2;

    /// <summary>
    /// The gold price, from the table's gold_cost column.
    /// </summary>
    public int gold_cost;

    public int get_cost()
    {
        return gold_cost;
    }
}
