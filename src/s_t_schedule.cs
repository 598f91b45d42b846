/*
 * Plain record for one schedule entry. It holds an id; name, icon and action strings; a type;
 * start and end times; four m_need_id values; six m_cast_id/m_cast_num pairs; and a produce id
 * with its probability.
 */
using UnityEngine;

public class s_t_schedule
{
    public int m_id;
    public string m_name;
    public string m_icon;
    public string m_action;

    public int m_type;
    public float m_start_time;
    public float m_end_time;
    public int m_need_id_0;
    public int m_need_id_1;
    public int m_need_id_2;
    public int m_need_id_3;
    public int m_cast_id_0;
    public int m_cast_num_0;
    public int m_cast_id_1;
    public int m_cast_num_1;
    public int m_cast_id_2;
    public int m_cast_num_2;
    public int m_cast_id_3;
    public int m_cast_num_3;
    public int m_cast_id_4;
    public int m_cast_num_4;
    public int m_cast_id_5;
    public int m_cast_num_5;
    public int m_produce_id;
    public int m_produce_probability;
}
