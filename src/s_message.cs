using System.Collections.Generic;

/// <summary>
/// A message of the message centre: its type and its arguments, every list created empty.
/// </summary>
public class s_message
{
    public string m_type;
    public List<object> m_string = new List<object>();
    public List<bool> m_bools = new List<bool>();
    public List<int> m_ints = new List<int>();
    public List<object> m_object = new List<object>();
}
