using UnityEngine;

/// <summary>
/// Training values (affection), kept in PlayerPrefs as "TrainValue_<tag>".
/// </summary>
public class TrainValueManager : MonoBehaviour
{
    public static TrainValueManager _instance;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public int GetValue(TrainValueTag tag)
    {
        return PlayerPrefs.GetInt("TrainValue_" + tag);
    }

    /// <summary>
    /// Adds value; effect 1 plays the affection effect on the main page.
    /// </summary>
    public void AddValue(int value, TrainValueTag tag, int effect)
    {
        PlayerPrefs.SetInt("TrainValue_" + tag, GetValue(tag) + value);
        if (effect == 1)
        {
            TrainMainPage._instance.UpdateDia(false);
        }
    }
}
