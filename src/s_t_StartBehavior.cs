/*
 * Data record for an action with a needed stamina value and a count tag. Equality and hashing use
 * id alone, so two records with the same id count as one in sets and dictionary keys.
 */
using UnityEngine;


public class s_t_StartBehavior
{
    /// <summary>
    /// 行动ID
    /// </summary>
    public int id;

    /// <summary>
    /// 需要的耐力值
    /// </summary>
    public int needValue;

    /// <summary>
    /// 次数标签
    /// </summary>
    public int tag;

    /// <summary>
    /// 行动
    /// </summary>
    public string behavior;

    public s_t_StartBehavior()
    {

    }

    public s_t_StartBehavior(int id, int needValue, int tag, string behavior)
    {
        this.id = id;
        this.needValue = needValue;
        this.tag = tag;
        this.behavior = behavior;
    }

    public override bool Equals(object obj)
    {
        s_t_StartBehavior behavior = obj as s_t_StartBehavior;

        return id == behavior.id;
    }

    public override int GetHashCode()
    {
        // Matches Equals, which also compares only id.
        return id.GetHashCode();
    }

}
