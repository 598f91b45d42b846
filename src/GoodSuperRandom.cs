using UnityEngine;

/// <summary>
/// Super affection pickup popup: opens with a random affection bonus, raises the feel panel above
/// it, and on close lowers the panel again and runs the held-back level-up check.
/// </summary>
public class GoodSuperRandom : MonoBehaviour
{
    public static GoodSuperRandom _instance;
    public GameObject m_SuperReward;
    // Label in the popup showing the bonus.
    public UILabel m_bonusLabel;
    // Bonus range, both ends included.
    public int m_min = 10;
    public int m_max = 30;
    // Depths of the feel panel while the popup is up and after it closes.
    public int m_highDepth = 20;
    public int m_lowDepth = 2;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void Init()
    {
        // The popup is shown before UpdateLevel, so UpdateLevel holds back the level-up prompt
        // until the popup closes.
        m_SuperReward.SetActive(true);
        int bonus = Random.Range(m_min, m_max + 1);
        m_bonusLabel.text = "+" + bonus.ToString();
        TrainValueManager._instance.AddValue(bonus, TrainValueTag.GoodFeeling, 1);
        TrainMainPage._instance.HightFeelGUI(m_highDepth);
        TrainMainPage._instance.UpdateLevel();
    }

    void click(GameObject obj)
    {
        if (obj.name == "close")
        {
            m_SuperReward.SetActive(false);
            TrainMainPage._instance.LowerFeelGUI(m_lowDepth);
        }
    }
}
