/*
 * Plain task record; m_type starts as an empty list rather than null.
 */
using System.Collections.Generic;
using UnityEngine;

public class s_t_task
{
    public int m_id;

    public string m_action;

    public string m_need_action;

    public float m_start_time;

    public float m_end_time;

    public List<int> m_type = new List<int>();
}
