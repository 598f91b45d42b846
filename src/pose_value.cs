/*
 * Holds adjustable offsets for a Transform. Each m_range entry keeps bounds in x and y and a
 * normalised position in z, and the characters of m_range_name map range indices to axes of m_add.
 * reset derives z and m_add from the bounds, while refresh recomputes z from the current m_add.
 */
using System.Collections.Generic;
using UnityEngine;

public class pose_value
{
    public pose_value()
    {
        
    }

    public Transform m_obj;
    public Vector3 m_base;
    public Vector3 m_pos = new Vector3(0, 0, 0);
    public Vector3 m_add;
    public List<Vector3> m_range = new List<Vector3>();
    public string m_name;
    public string m_range_name;

    //用于修改add数据
    void setADD(int index, float value)
    {
        // The character at index picks the axis. Any character other than x, y or z leaves m_add
        // untouched, and an index past the string's end throws.
        if (m_range_name[index] == 'x')
        {
            this.m_add.x = value;
        }
        else if (m_range_name[index] == 'y')
        {
            this.m_add.y = value;
        }
        else if (m_range_name[index] == 'z')
        {
            this.m_add.z = value;
        }
    }

    float getADD(int index)
    {
        if (m_range_name[index] == 'x')
        {
            return this.m_add.x;
        }
        else if (m_range_name[index] == 'y')
        {
            return this.m_add.y;
        }
        else if (m_range_name[index] == 'z')
        {
            return this.m_add.z;
        }
        // An unrecognised axis character reads as 0.
        return 0;
    }

    public void reset()
    {
        for (int i = 0; i < m_range.Count; ++i)
        {
            float dis = Mathf.Abs(m_range[i].y - m_range[i].x);
            var temp_range = m_range[i];
            // For x = -10 and y = 10, dis is 20 and z is 0.5, and the next step sets the axis to
            // 0.5*20 + 10 = 20. Equal bounds give dis 0, and float division then yields infinity
            // or NaN.
            temp_range.z = Mathf.Abs(m_range[i].y) / dis;
            m_range[i] = temp_range;
            // Only the first three ranges write back to m_add, one per axis character.
            if (i < 3)
            {
                setADD(i, temp_range.z * dis + m_range[i].y);
            }
        }
    }

    public void refresh()
    {
        for (int i = 0; i < m_range.Count; ++i)
        {
            float dis = Mathf.Abs(m_range[i].y - m_range[i].x);
            var temp_range = m_range[i];
            // Inverse of reset: an add of 20 with y = 10 and dis = 20 gives z = 0.5 again. This
            // loop covers every range, so m_range_name needs a character for each.
            temp_range.z = (getADD(i) - m_range[i].y) / dis;
            m_range[i] = temp_range;
        }
    }
}
