using UnityEngine;

/// <summary>
/// Places the reward pickup layer: on screen while the main page shows, out of the way while it
/// is hidden; and re-lays the pickups after a jump to the next node.
/// </summary>
public class RandomRewardManager : MonoBehaviour
{
    public static RandomRewardManager _instance;
    // The pickup layer (the object holding RandomReward_gui's roots).
    public Transform m_randomGui;
    public Vector3 m_showPos;
    public Vector3 m_hidePos;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void SetRandomGuiPostran(bool show)
    {
        m_randomGui.localPosition = show ? m_showPos : m_hidePos;
    }

    public void JumpUpdateRandom()
    {
        RandomReward_gui._instance.JumpUpdateRandom();
    }
}
