using UnityEngine;

/// <summary>
/// Clock hand beside the main page's time label: turns its transform to the clock angle of the
/// game time, 30 degrees an hour and half a degree a minute, clockwise.
/// </summary>
public class LableBlinking : MonoBehaviour
{
    public void UpdateTimeRot(int hours, int minutes)
    {
        // For example 15:30 gives 3 * 30 + 15 = 105 degrees, so z = -105.
        transform.localEulerAngles = new Vector3(0f, 0f, -(hours % 12 * 30 + minutes * 0.5f));
    }
}
