/// <summary>
/// Album table row: key names the photo (album/<key>), value_0 and value_1 are language keys of
/// the locked and unlocked texts, value_3 the diamonds paid when it is collected.
/// </summary>
public class s_t_value
{
    public int id;
    public int value_3;
    public string key;
    public string value_0;
    public string value_1;
}
