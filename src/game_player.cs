using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The player's holdings, all kept in PlayerPrefs: "item_<id>" item counts, "behavior_<id>"
/// produced composes, "dia" diamonds, "gold" gold, "music" the music choice.
/// </summary>
public class game_player : MonoBehaviour
{
    public static game_player _instance;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public int get_item_num(string id)
    {
        return PlayerPrefs.GetInt("item_" + id);
    }

    public void add_item(int id, int num = 1)
    {
        set_item_num(id, get_item_num(id.ToString()) + num);
    }

    public void cost_item(int id, int num)
    {
        set_item_num(id, get_item_num(id.ToString()) - num);
    }

    public void set_item_num(int id, int num)
    {
        PlayerPrefs.SetInt("item_" + id, num);
    }

    public void add_Behavior_num(int id, int num)
    {
        PlayerPrefs.SetInt("behavior_" + id, get_Behavior_num(id.ToString()) + num);
    }

    public int get_Behavior_num(string id)
    {
        return PlayerPrefs.GetInt("behavior_" + id);
    }

    public int get_dia()
    {
        return PlayerPrefs.GetInt("dia");
    }

    /// <summary>
    /// Adds diamonds and plays the diamond effect on the main page, when there is one.
    /// </summary>
    public void add_dia(int num)
    {
        PlayerPrefs.SetInt("dia", get_dia() + num);
        if (TrainMainPage._instance != null)
        {
            TrainMainPage._instance.UpdateDia(true);
        }
    }

    public void cost_dia(int num)
    {
        PlayerPrefs.SetInt("dia", get_dia() - num);
    }

    /// <summary>
    /// True when the player has num diamonds; otherwise a prompt says they are short.
    /// </summary>
    public bool isDiaEnough(int num, GameObject callTarget, s_t_item item, UnityAction ok, UnityAction cancel)
    {
        if (get_dia() >= num)
        {
            return true;
        }
        sys._instance.prompt_dialog_box(game_data._instance.get_t_language("dia_notenough"));
        return false;
    }

    public int get_gold()
    {
        return PlayerPrefs.GetInt("gold");
    }

    public void cost_gold(int num)
    {
        PlayerPrefs.SetInt("gold", get_gold() - num);
    }

    public void set_music(int music)
    {
        PlayerPrefs.SetInt("music", music);
    }

    /// <summary>
    /// Marks the guide as done: the first-run stage 1 that ManagerCtrl and PromptPage read next.
    /// </summary>
    public void NewGameInitValue()
    {
        PlayerPrefs.SetInt("NewTrainGameInitValue", 1);
    }
}
