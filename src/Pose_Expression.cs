/// <summary>
/// Plain data holder for an index, a name and a type.
/// </summary>
public class Pose_Expression
{
    public int m_index;
    public string m_name;
    public int m_type;
    public Pose_Expression()
    {
    }
}
