using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1 (start and day clock) and 2 (jump to the next node), and the schedule rules they rest on.
/// Game time runs x3 real seconds; an absence is a world_time moved back. Starts avoid tasks with a
/// produce roll (a produce at start plays the gift instead of the game).
/// </summary>
public class ClockTests
{
    const string Clock = "UI/TrainMainPage/gui/time";
    static readonly string[] Sleep = { "game,sleep", "game,lie_down" };
    static readonly string[] Leisure = { "game,watch_tv", "game,play_game", "game,listen_music" };

    internal static void Away(int seconds)
    {
        PlayerPrefs.SetString("world_time", (timer.now() - (ulong)seconds * 1000).ToString());
    }

    // A save in game at that time and absence, with "key=value" keys, then the start.
    internal static void Start(GameScene game, int gameTime, int away, params string[] keys)
    {
        game.SaveInGame(gameTime, away);
        foreach (string key in keys)
        {
            string[] kv = key.Split('=');
            if (int.TryParse(kv[1], out int value)) PlayerPrefs.SetInt(kv[0], value);
            else PlayerPrefs.SetString(kv[0], kv[1]);
        }
        game.Start();
    }

    [Fact]
    public void StartCatchesUpThenPlaysTheTaskAndTheClockRuns()
    {
        using (GameScene game = new GameScene())
        {
            // 13:00, 1000 s away: three 300 s steps and the rest, 3000 game s, to 13:50 (nap, type 12)
            Start(game, 46800, 1000);
            GameScene.Run(1);
            Assert.Equal("13:50", GameScene.Text(Clock));
            Assert.Contains(GameScene.Played, Sleep);
            Assert.Equal(9, PlayerPrefs.GetInt("now_task_id"));
            Assert.True(director._instance.get_unit("girl01").GetComponent<unit>().m_parts.ContainsKey("body12"));
            // countdown to the task's end at 14:30
            Assert.Equal("00", GameScene.Text("UI/TrainMainPage/gui/JumpTime/bg_time/Hours"));
            Assert.Equal("39", GameScene.Text("UI/TrainMainPage/gui/JumpTime/bg_time/Minutes"));

            // time_update every 20 s: within the task only the clock moves
            Away(600);
            GameScene.Run(20);
            Assert.Equal("14:20", GameScene.Text(Clock));
            // past 14:30 the snack: the simple meal, its free item not paid
            Away(300);
            GameScene.Run(20);
            Assert.Equal("14:35", GameScene.Text(Clock));
            Assert.Equal("game,eat_meal", GameScene.Played);
            Assert.Equal(10, PlayerPrefs.GetInt("now_task_id"));
            Assert.Equal(50, PlayerPrefs.GetInt("item_2000001"));
        }
    }

    [Fact]
    public void StageOneWaitsForSevenForTheOpening()
    {
        using (GameScene game = new GameScene())
        {
            Start(game, 28800, 0, "NewTrainGameInitValue=1");
            Assert.Equal("game,kaichang", GameScene.Played);
            Assert.Equal(2, PlayerPrefs.GetInt("NewTrainGameInitValue"));
            Assert.False(GameScene.Find("UI/TrainMainPage/gui").activeSelf);
        }
        using (GameScene game = new GameScene())
        {
            // 06:30: the game starts (exercise needs items: leisure)
            Start(game, 23400, 0, "NewTrainGameInitValue=1");
            Assert.Contains(GameScene.Played, Leisure);
            Assert.Equal(1, PlayerPrefs.GetInt("NewTrainGameInitValue"));
            Assert.True(GameScene.Find("UI/TrainMainPage/gui").activeSelf);
        }
    }

    [Fact]
    public void ReturnWithinTheTaskReplaysTheSavedActionUnlessALeisureWasLeft400Seconds()
    {
        foreach ((int away, string clock) in new[] { (300, "11:05"), (500, "11:15") })
        {
            using (GameScene game = new GameScene())
            {
                Start(game, 39000, away, "now_task_id=6", "now_action_name=game,watch_tv", "now_schedule_type=11");
                Assert.Equal(clock, GameScene.Text(Clock));
                if (away < 400)
                {
                    Assert.Equal("game,watch_tv", GameScene.Played);
                }
                else
                {
                    // chores picked anew
                    Assert.Contains(GameScene.Played, new[] { "game,clean_room", "game,water_flowers" });
                    Assert.Equal(9, PlayerPrefs.GetInt("now_schedule_type"));
                }
            }
        }
    }

    [Fact]
    public void ReturnPastTheTaskEndReplaysTheRestInSteps()
    {
        using (GameScene game = new GameScene())
        {
            // 13:00 in the drink (ends 13:30), 1010 s away: the 1230 game s left past the end are
            // 410 real s, replayed in 300 s steps, to 13:50:30, the nap
            Start(game, 46800, 1010, "now_task_id=8");
            Assert.Equal("13:50", GameScene.Text(Clock));
            Assert.Contains(GameScene.Played, Sleep);
            Assert.Equal(9, PlayerPrefs.GetInt("now_task_id"));
        }
        using (GameScene game = new GameScene())
        {
            // 10:00, 600 s away: two steps, the last exactly 300 s, to 10:30
            Start(game, 36000, 600);
            Assert.Equal("10:30", GameScene.Text(Clock));
        }
    }

    [Fact]
    public void AbsenceIntoATaskNothingFitsStopsAtItsStartAndAsksForTheNeed()
    {
        using (GameScene game = new GameScene())
        {
            // 16:01 in training (treadmill and yoga mat not owned), 3000 s away
            Start(game, 57700, 3000, "TrainValue_GoodFeeling=350");
            Assert.Equal("16:00", GameScene.Text(Clock));
            // affection 350 meets two need thresholds: script 03
            Assert.Equal("game,need_exercise03", GameScene.Played);
            Assert.True(GameScene.Find("UI/TrainMainPage/gui/bt_help").activeSelf);
            Assert.Equal(4, PlayerPrefs.GetInt("now_schedule_type"));
        }
    }

    [Fact]
    public void MidnightStartsANewGameDay()
    {
        using (GameScene game = new GameScene())
        {
            // 22:46, 1650 s away: the fifth step passes midnight, to 00:09
            Start(game, 82000, 1650, "DaysOfGameOperation=3", "IsThereTodayGift=1", "SuperRewardNum=1");
            Assert.Equal("00:09", GameScene.Text(Clock));
            Assert.Equal(4, PlayerPrefs.GetInt("DaysOfGameOperation"));
            Assert.False(PlayerPrefs.HasKey("IsThereTodayGift"));
            Assert.False(PlayerPrefs.HasKey("SuperRewardNum"));
            Assert.Contains(GameScene.Played, Sleep);
        }
    }

    [Fact]
    public void LeisureIsRefreshedAfter400Seconds()
    {
        using (GameScene game = new GameScene())
        {
            // 06:06: exercise needs items, the task falls back to leisure
            Start(game, 22000, 0);
            string first = GameScene.Played;
            Assert.Contains(first, Leisure);
            GameScene.Run(390);
            Assert.Equal(first, GameScene.Played);
            GameScene.Run(30);
            Assert.True(GameScene.Logged("刷新随机动作"));
            // a new leisure, never the one just played
            Assert.Contains(GameScene.Played, Leisure);
            Assert.NotEqual(first, GameScene.Played);
        }
    }

    [Fact]
    public void JumpPlaysTheNextTaskAndRelaysTheRewards()
    {
        using (GameScene game = new GameScene())
        {
            Start(game, 46800, 1000);
            GameScene.Click("UI/TrainMainPage", "UI/TrainMainPage/gui/bt_jump");
            Assert.True(GameScene.Find("UI/JumpToNextNode/dialog").activeSelf);
            GameScene.Click("UI/JumpToNextNode", "UI/JumpToNextNode/dialog/close");
            Assert.False(GameScene.Find("UI/JumpToNextNode/dialog").activeSelf);
            Assert.Equal("13:50", GameScene.Text(Clock));

            GameScene.Click("UI/TrainMainPage", "UI/TrainMainPage/gui/bt_jump");
            GameScene.Click("UI/JumpToNextNode", "UI/JumpToNextNode/dialog/ok");
            Assert.False(GameScene.Find("UI/JumpToNextNode/dialog").activeSelf);
            Assert.Equal("14:30", GameScene.Text(Clock));
            Assert.Equal("game,eat_meal", GameScene.Played);
            Assert.Equal(10, PlayerPrefs.GetInt("now_task_id"));
            // the 60 + 40 diamonds left are banked and laid again with 10 for the jump: 60, 41
            GameScene.Run(1);
            Assert.Equal(new[] { 60, 41 }, RewardTests.Nums("UI/RandomReward/DiaRoot"));
            Assert.Equal(2, RewardTests.Nums("UI/RandomReward/GoodRoot").Length);
        }
    }

    [Fact]
    public void JumpWrapsAtTheDayEndAsksForANeedAndIsRefusedMeanwhile()
    {
        using (GameScene game = new GameScene())
        {
            // bedtime is the last task: the jump goes to the first, sleep at 00:00
            Start(game, 84000, 0);
            ManagerCtrl._instance.JumpToNextNode();
            Assert.Equal("00:00", GameScene.Text(Clock));
            Assert.Equal(2, PlayerPrefs.GetInt("DaysOfGameOperation"));
            Assert.Equal(0, PlayerPrefs.GetInt("now_task_id"));
            Assert.Contains(GameScene.Played, Sleep);
        }
        using (GameScene game = new GameScene())
        {
            // from the nap to the snack with no meal left: the need plays at the task's start
            Start(game, 49800, 0);
            PlayerPrefs.SetInt("item_2000001", 0);
            ManagerCtrl._instance.JumpToNextNode();
            GameScene.Run(0.1f);
            Assert.Equal("14:30", GameScene.Text(Clock));
            Assert.Equal("game,need_meal01", GameScene.Played);
            // until an activity plays again, bt_jump only says so
            GameScene.Click("UI/TrainMainPage", "UI/TrainMainPage/gui/bt_jump");
            Assert.False(GameScene.Find("UI/JumpToNextNode/dialog").activeSelf);
            Assert.Equal("Not now. Wait until she is doing something.", GameScene.Text("Systems/Prompt/Label"));
        }
    }

    // ---- schedule.time_action, on the scene's own schedule ----

    static object Field(string name, object value = null)
    {
        FieldInfo field = typeof(schedule).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
        if (value != null)
        {
            field.SetValue(ManagerCtrl._instance.m_schedule, value);
        }
        return field.GetValue(ManagerCtrl._instance.m_schedule);
    }

    // time_action for a task of these types, as the callers start it: index 1, nothing current.
    static string Pick(float hours, params int[] types)
    {
        s_t_task task = new s_t_task();
        task.m_type.AddRange(types);
        Field("m_now_task", task);
        Field("m_task_index", 1);
        ManagerCtrl._instance.m_schedule.UpdateLeisureState();
        MethodInfo action = typeof(schedule).GetMethod("time_action", BindingFlags.Instance | BindingFlags.NonPublic);
        bool fits = (bool)action.Invoke(ManagerCtrl._instance.m_schedule, new object[] { (int)(hours * 3600), types[0] });
        return fits ? ((s_t_schedule)Field("m_now_schedule")).m_action : null;
    }

    static void Row(string action, int type, float start, float end, int need = 0, int cost = 0, int costNum = 0, int produce = 0)
    {
        ManagerCtrl._instance.m_schedule.m_schedules.Add(new s_t_schedule
        {
            m_id = 900 + type, m_action = action, m_type = type, m_start_time = start, m_end_time = end,
            m_need_id_0 = need, m_cast_id_0 = cost, m_cast_num_0 = costNum, m_cast_id_1 = cost == 0 ? 0 : 2000001,
            m_cast_num_1 = cost == 0 ? 0 : 1, m_produce_id = produce == 0 ? 0 : 50001, m_produce_probability = produce,
        });
    }

    [Fact]
    public void TimeActionChecksTypeWindowNeedsAndCostsAndFallsBack()
    {
        using (GameScene game = new GameScene())
        {
            Start(game, 36000, 0);
            Row("t,window", 90, 9, 10);
            Row("t,night", 91, 22, 2);
            Row("t,need", 92, 0, 0, need: 30001);
            Row("t,cost", 93, 0, 0, cost: 22001, costNum: 2, produce: 100);
            Row("t,free", 94, 0, 0, cost: 22001, costNum: 1);

            // window; wrapping past midnight it holds on both sides of midnight
            Assert.Equal("t,window", Pick(9.5f, 90, 0, 0));
            Assert.Null(Pick(11, 90, 0, 0));
            Assert.Equal("t,night", Pick(23, 91, 0, 0));
            Assert.Null(Pick(12, 91, 0, 0));
            Assert.Equal("t,night", Pick(1, 91, 0, 0));
            // and so does a task's
            s_t_task night = new s_t_task { m_id = 21, m_start_time = 22, m_end_time = 2 };
            ((List<s_t_task>)Field("m_tasks")).Add(night);
            typeof(schedule).GetMethod("get_task", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ManagerCtrl._instance.m_schedule, new object[] { 3600 });
            Assert.Same(night, ManagerCtrl._instance.m_now_task);

            // needs must be owned and are not paid
            Assert.Null(Pick(12, 92, 0, 0));
            // the fallback through the task's types, ending at 0 or at the last
            Assert.Equal("t,window", Pick(9.5f, 92, 90, 0));
            Assert.Null(Pick(12, 92, 90, 0));
            Assert.Null(Pick(12, 92, 90, 95));
            PlayerPrefs.SetInt("item_30001", 1);
            Assert.Equal("t,need", Pick(12, 92, 0, 0));
            Assert.Equal(1, PlayerPrefs.GetInt("item_30001"));

            // costs must be held and are paid (the free meal item 2000001 is not); produce rolled
            PlayerPrefs.SetInt("item_22001", 1);
            Assert.Null(Pick(12, 93, 0, 0));
            PlayerPrefs.SetInt("item_22001", 3);
            Assert.Equal("t,cost", Pick(12, 93, 0, 0));
            Assert.Equal(1, PlayerPrefs.GetInt("item_22001"));
            Assert.Equal(50, PlayerPrefs.GetInt("item_2000001"));
            Assert.Equal(1, PlayerPrefs.GetInt("behavior_50001"));
            Assert.Equal(50001, PlayerPrefs.GetInt("produce"));
            // no produce at probability 0
            Assert.Equal("t,free", Pick(12, 94, 0, 0));
            Assert.Equal(0, PlayerPrefs.GetInt("item_22001"));
            Assert.Equal(1, PlayerPrefs.GetInt("behavior_50001"));

            // the last leisure is picked again when it is the only one that fits
            ManagerCtrl._instance.m_schedule.m_schedules.RemoveAll(row => row.m_type == 11 && row.m_action != "game,watch_tv");
            PlayerPrefs.SetInt("now_schedule_type", 11);
            PlayerPrefs.SetString("now_action_name", "game,watch_tv");
            Assert.Equal("game,watch_tv", Pick(12, 11, 0, 0));
        }
    }
}
