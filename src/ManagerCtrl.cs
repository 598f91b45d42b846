/*
 * Controls game startup and the playback of scheduled character behaviours. It posts
 * "play_director" and other messages to cmessage_center, schedules later work through DelayFunc
 * coroutines and named Invoke calls, and drives the schedule object's time updates. PlayerPrefs is
 * the shared state between calls and sessions, holding keys such as game_time,
 * NewTrainGameInitValue, now_schedule_type and the wish IDs. Awake sets the singleton and base
 * date, and Start runs GameOrder 0.5 s later. GameOrder then picks the newbie guide, the opening
 * script, the gift scene or a normal start.
 */
using Stores;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagerCtrl : MonoBehaviour
{
    /// <summary>
    /// Holds the first instance to reach Awake; later instances do not overwrite it.
    /// </summary>
    public static ManagerCtrl _instance;

    /// <summary>
    /// Set true by StartGame, GameUpdateBehaviour and tempNext. PlayerNeedDirector reads it and
    /// then always clears it.
    /// </summary>
    public static bool IsGameNormalRuntime = false;

    /// <summary>
    /// Replaced through NowTask. Its m_type[0] is the fallback dress and schedule type, so the list
    /// must be non-empty when those paths run.
    /// </summary>
    public s_t_task m_now_task = new s_t_task();

    public schedule m_schedule;

    //表示当前是否处于清理页面状态
    bool isClearingPage;

    //小时单位
    private const int TimeDay = 24;

    //年份
    private const int TimeYear = 2020;

    //月份
    private const int TimeMonth = 7;

    /// <summary>
    /// Base date built in Awake from the three constants. GetGameDate counts day offsets from it.
    /// </summary>
    private System.DateTime m_time;

    //起始日期基准=游戏时间
    public System.DateTime GetGameDate(int day)
    {
        // For example, day 3 gives the base date plus three days, and a negative day moves
        // earlier.
        return m_time.AddDays(day);
    }

    /// <summary>
    /// Guards the 400 s UpdateLeisureState Invoke so that only one is pending at a time.
    /// </summary>
    bool isLeisureState = false;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        m_time = new System.DateTime(TimeYear, TimeMonth, TimeDay);
    }

    public int time = 0;

    public ulong world_time = 0;

    public void Start()
    {
        // Invoke looks the method up by its string name, so the string must stay in step with the
        // method's name.
        Invoke("GameOrder", 0.5f);
    }

    public void GameOrder()
    {
        m_schedule.OnStart();
        // 25200 equals 7*60*60, the same threshold compared below. A missing game_time key reads
        // as 0 and so selects the Night track.
        if (PlayerPrefs.GetInt("game_time") < 25200)
        {
            sys._instance.play_mus("Music/Night", true);
        }
        else
        {
            sys._instance.play_mus("Music/Normal", true);
        }
        game_player._instance.set_music(0);
        // When the key has never been written, only the newbie guide director is posted, and
        // neither time updates nor the main view start from here.
        if (!PlayerPrefs.HasKey("NewTrainGameInitValue"))
        {
            s_message msg = new s_message();
            msg.m_type = "play_director";
            msg.m_string.Add("NewBieGuide");
            msg.m_string.Add("New_BieGuide");
            cmessage_center._instance.add_message(msg);
            return;
        }
        else
        {
            // Value 1 with game_time at or past the threshold plays the opening script once.
            // Writing 2 keeps later launches from replaying it.
            if (PlayerPrefs.GetInt("NewTrainGameInitValue") == 1)
            {
                int now_time = PlayerPrefs.GetInt("game_time");
                if (now_time >= 7 * 60 * 60)
                {
                    s_message msg = new s_message();
                    msg.m_type = "play_director";
                    msg.m_string.Add("game");
                    msg.m_string.Add("kaichang");
                    cmessage_center._instance.add_message(msg);
                    PlayerPrefs.SetInt("NewTrainGameInitValue", 2);
                    return;
                }
            }
            // If a gift scene starts, StartGame is skipped on this path.
            if (NewGifts()) return;
            _instance.StartGame();
        }
    }

    private void ShowNewTrainPlan2()
    {
        // Polls every 2 s through Invoke until the main page GUI is active (or no GUI is open) and
        // isHideOrShow is true. Only then does it activate the GUI, play the opening script and
        // write 2. If those conditions never hold, it keeps re-scheduling itself.
        if (TrainMainPage._instance.m_gui.activeInHierarchy || TrainMainPage._instance.m_OpenGui == null)
        {
            if (TrainMainPage._instance.isHideOrShow)
            {
                TrainMainPage._instance.m_gui.SetActive(true);
                s_message msg = new s_message();
                msg.m_type = "play_director";
                msg.m_string.Add("game");
                msg.m_string.Add("kaichang");
                cmessage_center._instance.add_message(msg);
                PlayerPrefs.SetInt("NewTrainGameInitValue", 2);
            }
            else
            {
                Invoke("ShowNewTrainPlan2", 2);
                return;
            }
        }
        else
        {
            Invoke("ShowNewTrainPlan2", 2);
            return;
        }
    }

    //礼物送1个
    public bool NewGifts()
    {
        // The produce key is read but not deleted here, so each call while it exists plays the
        // gift script again and adds one more item of that ID.
        if (PlayerPrefs.HasKey("produce"))
        {
            string d_str = "game,songli";
            director._instance.play_director(d_str);
            game_player._instance.add_item(PlayerPrefs.GetInt("produce"), 1);
            return true;
        }
        else
        {
            return false;
        }
    }

    public void StartGiftsBehavior()
    {
        //入口对话;
        StartCoroutine(DelayFunc(0.9f, delegate ()
        {
            director._instance.remove_TempObject();
        }));
        StartCoroutine(DelayFunc(1.7f, delegate ()
        {
            director._instance.get_unit("girl01").GetComponent<unit>().change_part("body00", 0);
            director._instance.get_unit("girl01").GetComponent<unit>().change_part("ACC00", 0);
            DressUpBehavior._instance.ChangeDress();
        }));
        // StopTimeUpdate also queues its own remove_TempObject at 0.9 s, so two removals fall at
        // the same moment.
        StopTimeUpdate();
        s_message msg = new s_message();
        msg.m_type = "play_director";
        msg.m_string.Add("Start_Hostel");
        msg.m_string.Add("GiveGift");
        cmessage_center._instance.add_message(msg);
    }

    public void EndGiftsBehavior()
    {
        // Restarts time the same way as StartGame but leaves IsGameNormalRuntime unchanged.
        m_schedule.StartUpdateTime();
        StartCoroutine(_instance.DelayFunc(1f, delegate ()
        {
            main_gui._instance.OpenMainVive();
        }));
    }

    public void StartGame()
    {
        IsGameNormalRuntime = true;
        m_schedule.StartUpdateTime();
        StartCoroutine(DelayFunc(1f, delegate ()
        {
            main_gui._instance.OpenMainVive();
        }));
    }

    public void StartTimeUpdate()
    {
        // Calls the schedule's StartTimeUpdate, which is a different method from the
        // StartUpdateTime used by StartGame.
        m_schedule.StartTimeUpdate();
        StartCoroutine(DelayFunc(1f, delegate ()
        {
            main_gui._instance.OpenMainVive();
        }));
    }

    public void StopTimeUpdate()
    {
        m_schedule.StopTimeUpdate();
        StartCoroutine(DelayFunc(0.9f, delegate ()
        {
            director._instance.remove_TempObject();
        }));
    }

    public void NewCollection(string type)
    {
        List<s_t_value> t_AlbumDate = game_data._instance.get_t_Album();
        for (int i = 0; i < t_AlbumDate.Count; i++)
        {
            // Equality with type is tested first. A null type therefore only matches null keys,
            // which the null check then rejects. Only the first match is shown.
            if (t_AlbumDate[i].key == type && t_AlbumDate[i].key != null && t_AlbumDate[i].key != string.Empty)
            {
                ShowAlbumMessage(t_AlbumDate[i]);
                break;
            }
        }
    }

    public void ShowAlbumMessage(s_t_value temp)
    {
        // If the album panel declines the message, a fresh 2 s coroutine is started for the same
        // entry, so retries continue until one is accepted.
        StartCoroutine(DelayFunc(2f, delegate ()
        {
            if (!HoldingPageManager._instance.m_albumShaer.ShowAlbumMessage(temp))
            {
                ShowAlbumMessage(temp);
            }
        }));
    }

    public void GameUpdateTime(int time)
    {
        TrainMainPage._instance.updateShowTime(time);
        WishFood._instance.ShowWishFood(time);
    }

    public void LastLoginInterval(int time)
    {
        Debug.Log("上次登录间隔 : " + time);
        StartCoroutine(DelayFunc(0.1f, delegate ()
        {
            // Passes the interval through unchanged after 0.1 s.
            RandomReward_gui._instance.InitGameRewardDia(time);
        }));
    }

    public void NowTask(s_t_task task)
    {
        m_now_task = task;
    }

    public void LastGameTimeInterval(int time)
    {
        // A negative interval is clamped to 0. The goods reward uses integer division, so an
        // interval of 10 gives 3, and the log shows the same value.
        if (time < 0)
        {
            time = 0;
        }
        StartCoroutine(DelayFunc(0.1f, delegate ()
        {
            RandomReward_gui._instance.InitGameRewardGood(time / 3);
        }));
        Debug.Log("上次游戏内时间间隔 : " + time / 3);
    }

    public void GameRuntimeDay()
    {

        // Starts the counter at 1 on the first new day and adds 1 on each later one. The daily
        // gift keys are then cleared so they can be granted again.
        if (PlayerPrefs.HasKey("DaysOfGameOperation"))
        {
            PlayerPrefs.SetInt("DaysOfGameOperation", PlayerPrefs.GetInt("DaysOfGameOperation") + 1);
        }
        else
        {
            PlayerPrefs.SetInt("DaysOfGameOperation", 1);
        }
        PlayerPrefs.DeleteKey("IsThereTodayGift");
        PlayerPrefs.DeleteKey("SuperRewardNum");

        Debug.Log("游戏内到达新的一天");
    }

    public void JumpUpdateRandom(int time)
    {
        RandomRewardManager._instance.JumpUpdateRandom();
        if (time < 0)
        {
            time = 0;
        }
        StartCoroutine(DelayFunc(0.6f, delegate ()
        {
            // The diamond reward is always 10 here, whatever the interval; only the goods reward
            // scales with time/3.
            RandomReward_gui._instance.InitGameRewardDia(10);
            RandomReward_gui._instance.InitGameRewardGood(time / 3);
        }));
    }

    /// <summary>
    /// Types 5 and 6 check WishFoodID, and every other type checks WishWaterID. The loop keeps the
    /// last schedule whose m_cast_id_0 equals the wish. When that ID is non-zero, one item is
    /// spent, the wish key is deleted and a super reward is added. With no key or no match, the
    /// result is a new schedule with m_cast_id_0 set to 0.
    /// </summary>
    public s_t_schedule EnjoyFood(int type, List<s_t_schedule> _schedules)
    {
        s_t_schedule new_schedule = new s_t_schedule();
        //餐类
        new_schedule.m_cast_id_0 = 0;
        if (type == 5 || type == 6)
        {
            if (PlayerPrefs.HasKey("WishFoodID"))
            {
                int id = PlayerPrefs.GetInt("WishFoodID");
                for (int i = 0; i < _schedules.Count; i++)
                {
                    if (_schedules[i].m_cast_id_0 == id)
                    {
                        new_schedule = _schedules[i];
                    }
                }
                // A wish ID of 0 counts as no match even if a schedule carries it, because success
                // is judged by m_cast_id_0 being non-zero.
                if (new_schedule.m_cast_id_0 != 0)
                {
                    Debug.Log("满意食品");
                    game_player._instance.cost_item(id, 1);
                    PlayerPrefs.DeleteKey("WishFoodID");

                    RandomReward_gui._instance.AddSuperReward();
                }
            }
        }
        else
        {
            //饮用类
            if (PlayerPrefs.HasKey("WishWaterID"))
            {
                int id = PlayerPrefs.GetInt("WishWaterID");
                for (int i = 0; i < _schedules.Count; i++)
                {
                    if (_schedules[i].m_cast_id_0 == id)
                    {
                        new_schedule = _schedules[i];
                    }
                }
                if (new_schedule.m_cast_id_0 != 0)
                {
                    Debug.Log("满意水");
                    game_player._instance.cost_item(id, 1);
                    PlayerPrefs.DeleteKey("WishWaterID");

                    RandomReward_gui._instance.AddSuperReward();
                }
            }
        }
        return new_schedule;
    }

    /// <summary>
    /// Position in m_schedule.m_schedules for tempNext. It only ever increases.
    /// </summary>
    int index = 0;

    public void GameUpdateBehaviour(string name, s_t_schedule m_s_t_schedule)
    {
        // These nested coroutines start before the opening-script check below, so the part reset
        // at 1 s and the dress change at 1.8 s still run when that check returns early.
        StartCoroutine(DelayFunc(1f, delegate ()
        {
            director._instance.get_unit("girl01").GetComponent<unit>().change_part("body00", 0);
            director._instance.get_unit("girl01").GetComponent<unit>().change_part("ACC00", 0);
            StartCoroutine(DelayFunc(0.8f, delegate ()
            {
                // Dress type priority: the schedule's own non-zero type, then the stored
                // now_schedule_type, then m_now_task.m_type[0].
                if (m_s_t_schedule.m_type != 0)
                {
                    DressUpBehavior._instance.Change(m_s_t_schedule.m_type);
                }
                else
                {
                    if (PlayerPrefs.HasKey("now_schedule_type"))
                    {
                        DressUpBehavior._instance.Change(PlayerPrefs.GetInt("now_schedule_type"));
                    }
                    else
                    {
                        DressUpBehavior._instance.Change(m_now_task.m_type[0]);
                    }
                }
            }));
        }));

        IsGameNormalRuntime = true;

        TrainMainPage._instance.HideHelpGUI();
        // Uses the same opening-script gate as GameOrder, but here time is stopped and
        // ShowNewTrainPlan2 polls until the main page is ready.
        if (PlayerPrefs.GetInt("NewTrainGameInitValue") == 1)
        {
            int now_time = PlayerPrefs.GetInt("game_time");
            if (now_time >= 7 * 60 * 60)
            {
                StopTimeUpdate();
                ShowNewTrainPlan2();
                return;
            }
        }
        StartCoroutine(DelayFunc(1f, delegate ()
        {
            s_message msg = new s_message();
            msg.m_type = "Reset_Dress";
            cmessage_center._instance.add_message(msg);
        }));

        // A name such as "a,b" plays director a with script b. Without a comma, nothing is played
        // and the action name, task ID and type are not saved. Parts after the second are ignored.
        string[] dirs = name.Split(',');
        if (dirs.Length > 1)
        {
            s_message msg = new s_message();
            msg.m_type = "play_director";
            msg.m_string.Add(dirs[0]);
            msg.m_string.Add(dirs[1]);
            cmessage_center._instance.add_message(msg);

            StartCoroutine(DelayFunc(1f, delegate ()
            {
                director._instance.remove_TempObject();
            }));
            PlayerPrefs.SetString("now_action_name", name);
            PlayerPrefs.SetInt("now_task_id", m_now_task.m_id);
            if (m_s_t_schedule.m_type != 0)
            {
                Debug.Log("Set Schedule Type : " + m_s_t_schedule.m_type);
                // The type is written only when non-zero, so a zero-type schedule keeps the
                // previously stored type for later reads.
                PlayerPrefs.SetInt("now_schedule_type", m_s_t_schedule.m_type);
            }
        }

        if (m_s_t_schedule.m_need_id_0 != 0)
        {
            s_message msg = new s_message();
            msg.m_type = "Hide_Scene_Object";
            msg.m_string.Add(m_s_t_schedule.m_need_id_0);
            cmessage_center._instance.add_message(msg);
        }

        // Type 11 arms a single UpdateLeisureState after 400 s, and the flag stops repeated calls
        // from stacking more.
        if (PlayerPrefs.GetInt("now_schedule_type") == 11 && !isLeisureState)
        {
            isLeisureState = true;
            Invoke("UpdateLeisureState", 400);
        }

        if (PlayerPrefs.GetInt("game_time") < 25200)
        {
            sys._instance.play_mus("Music/Night", true);
        }
        else
        {
            sys._instance.play_mus("Music/Normal", true);
        }
        game_player._instance.set_music(0);
    }

    void UpdateLeisureState()
    {
        // Rechecks the type when the Invoke fires, because another behaviour may have replaced it
        // during the 400 s wait.
        if (PlayerPrefs.GetInt("now_schedule_type") == 11)
        {
            PlayerPrefs.SetInt("now_task_id", 99);
            m_schedule.UpdateLeisureState();
            Debug.Log("刷新随机动作");
        }
        isLeisureState = false;
    }

    public void PlayerNeedDirector(string dir)
    {
        // The help GUI is shown and the opening-script gate checked on every call, before the
        // runtime flag is consulted.
        TrainMainPage._instance.ShowHelpGUI();
        if (PlayerPrefs.GetInt("NewTrainGameInitValue") == 1)
        {
            int now_time = PlayerPrefs.GetInt("game_time");
            if (now_time >= 7 * 60 * 60)
            {
                ShowNewTrainPlan2();
                StopTimeUpdate();
                return;
            }
        }
        // Only acts when a behaviour or the game has started since the last call, because the flag
        // is cleared at the end either way.
        if (IsGameNormalRuntime)
        {
            StartCoroutine(DelayFunc(1.8f, delegate ()
            {
                director._instance.get_unit("girl01").GetComponent<unit>().change_part("body00", 0);
                director._instance.get_unit("girl01").GetComponent<unit>().change_part("ACC00", 0);
                DressUpBehavior._instance.ChangeDress();
            }));
            List<s_t_StartBehavior> list = game_data._instance.get_StartBehaviorLenght();
            int value = TrainValueManager._instance.GetValue(TrainValueTag.GoodFeeling);
            // Starts at 1 and adds 1 for each tag-1 entry whose needValue the good-feeling value
            // meets, capped at 5. For example, thresholds 10, 50 and 100 with value 60 give 3,
            // which plays script dir + "03".
            int type = 1;
            foreach (var item in list)
            {
                if (item.tag == 1)
                {
                    if (value >= item.needValue)
                    {
                        type++;
                    }
                }
            }
            if (type > 5)
            {
                type = 5;
            }
            s_message msg = new s_message();
            msg.m_type = "play_director";
            msg.m_string.Add("game");
            msg.m_string.Add(dir + "0" + type);
            cmessage_center._instance.add_message(msg);
            StartCoroutine(DelayFunc(1f, delegate ()
            {
                director._instance.remove_TempObject();
            }));
            // Stores the task's first type as the schedule type that GameUpdateBehaviour and
            // UpdateLeisureState read later.
            PlayerPrefs.SetInt("now_schedule_type", m_now_task.m_type[0]);
            Debug.Log("Set Schedule Type : " + m_now_task.m_type[0]);
            Debug.Log("播放需求脚本");
            if (PlayerPrefs.GetInt("game_time") < 25200)
            {
                sys._instance.play_mus("Music/Night", true);
            }
            else
            {
                sys._instance.play_mus("Music/Normal", true);
            }
            game_player._instance.set_music(0);
        }
        IsGameNormalRuntime = false;
    }

    public void JumpToNextNode()
    {
        m_schedule.JumpToNextNode();
    }

    /// <summary>
    /// Waits with WaitForSeconds, so the delay follows scaled time. A null action is skipped. The
    /// coroutine belongs to this component and stops with it.
    /// </summary>
    public IEnumerator DelayFunc(float time, UnityEngine.Events.UnityAction function)
    {
        yield return new WaitForSeconds(time);
        function?.Invoke();
    }

    /// <summary>
    /// Steps through m_schedules by index with no bounds check, so it throws once index passes the
    /// end of the list.
    /// </summary>
    public void tempNext()
    {
        StopTimeUpdate();
        // Reads the entry at the current index, then mirrors GameUpdateBehaviour's dress, message
        // and hide steps without its PlayerPrefs writes, opening-script gate, leisure timer or
        // music.
        s_t_schedule m_schedules = m_schedule.m_schedules[index];
        StartCoroutine(DelayFunc(1f, delegate ()
        {
            director._instance.get_unit("girl01").GetComponent<unit>().change_part("body00", 0);
            director._instance.get_unit("girl01").GetComponent<unit>().change_part("ACC00", 0);
            StartCoroutine(DelayFunc(0.8f, delegate ()
            {
                DressUpBehavior._instance.Change(m_schedules.m_type);
            }));
        }));

        IsGameNormalRuntime = true;

        TrainMainPage._instance.HideHelpGUI();
        StartCoroutine(DelayFunc(1f, delegate ()
        {
            s_message msg = new s_message();
            msg.m_type = "Reset_Dress";
            cmessage_center._instance.add_message(msg);
        }));
        string[] dirs = m_schedules.m_action.Split(',');
        if (dirs.Length > 1)
        {
            s_message msg = new s_message();
            msg.m_type = "play_director";
            msg.m_string.Add(dirs[0]);
            msg.m_string.Add(dirs[1]);
            cmessage_center._instance.add_message(msg);

            StartCoroutine(DelayFunc(1f, delegate ()
            {
                director._instance.remove_TempObject();
            }));
        }

        if (m_schedules.m_need_id_0 != 0)
        {
            s_message msg = new s_message();
            msg.m_type = "Hide_Scene_Object";
            msg.m_string.Add(m_schedules.m_need_id_0);
            cmessage_center._instance.add_message(msg);
        }

        // Advanced last, so each call plays exactly one entry.
        index++;
    }

    public void tempRun()
    {
        // Resumes time through StartTimeUpdate, which also reopens the main view after 1 s.
        StartTimeUpdate();
    }

    /// <summary>
    /// ID 0 means no item and reports 1, so an empty need slot passes. An empty cost slot passes
    /// only when its cost is 1 or less. Counts of zero or below report 0.
    /// </summary>
    int get_item_num(int id)
    {
        if (id == 0)
        {
            return 1;
        }
        int num = game_player._instance.get_item_num(id.ToString());
        if (num <= 0)
        {
            return 0;
        }
        else
        {
            return num;
        }
    }

    void cost_item_num(int id, int num)
    {
        // ID 0 means an empty slot, so nothing is spent.
        if (id == 0)
        {
            return;
        }
        game_player._instance.cost_item(id, num);
    }

    /// <summary>
    /// False when any required item is missing or any cost item is short.
    /// </summary>
    bool time_action(s_t_schedule m_schedules)
    {
        //判断ID2需求物品是否有
        if (
           (get_item_num(m_schedules.m_need_id_0) == 0) ||
           (get_item_num(m_schedules.m_need_id_1) == 0) ||
           (get_item_num(m_schedules.m_need_id_2) == 0) ||
           (get_item_num(m_schedules.m_need_id_3) == 0)
       )
        {
            // All four need IDs are logged, whichever one was missing. Neither branch spends
            // items; that is left to cost_item_num.
            Debug.Log("缺少需求物品" + m_schedules.m_need_id_0);
            Debug.Log("缺少需求物品" + m_schedules.m_need_id_1);
            Debug.Log("缺少需求物品" + m_schedules.m_need_id_2);
            Debug.Log("缺少需求物品" + m_schedules.m_need_id_3);
            return false;
        }
        //如果有需求物品则开始进行消耗物品的判断
        if (get_item_num(m_schedules.m_cast_id_0) < m_schedules.m_cast_num_0 ||
            get_item_num(m_schedules.m_cast_id_1) < m_schedules.m_cast_num_1
            ||
            get_item_num(m_schedules.m_cast_id_2) < m_schedules.m_cast_num_2
            ||
            get_item_num(m_schedules.m_cast_id_3) < m_schedules.m_cast_num_3
            ||
            get_item_num(m_schedules.m_cast_id_4) < m_schedules.m_cast_num_4
            )
        {
            Debug.Log("缺少消耗物品" + m_schedules.m_cast_id_0);
            Debug.Log("缺少消耗物品" + m_schedules.m_cast_id_1);
            Debug.Log("缺少消耗物品" + m_schedules.m_cast_id_2);
            Debug.Log("缺少消耗物品" + m_schedules.m_cast_id_3);
            Debug.Log("缺少消耗物品" + m_schedules.m_cast_id_4);
            return false;
        }
        return true;
    }
}
