/*
 * Runs the game clock and the player's current activity. Start loads the director and task tables
 * and seeds PlayerPrefs defaults. Elapsed time is the timer.now() difference from the saved
 * world_time, divided by 1000, and each unit adds three game seconds. get_task finds the task
 * whose hour window holds the game time. time_action picks a fitting director row for the task's
 * type, trying the task's other types when none fit, and pays its costs. now_schedule then plays
 * that row through ManagerCtrl. time_init catches up after an absence, time_update repeats every
 * 20 seconds once started, and JumpToNextNode skips to the next task.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class schedule : MonoBehaviour
{
/// <summary>
/// Every row of the director table. WishFood also reads this list through ManagerCtrl.
/// </summary>
public List<s_t_schedule> m_schedules = new List<s_t_schedule>();
/// <summary>
/// The chosen row. An m_id of 0, as in a fresh instance, means nothing is chosen.
/// </summary>
s_t_schedule m_now_schedule = new s_t_schedule();

    /// <summary>
    /// Seconds in one game day; game_time wraps past this value.
    /// </summary>
    private int m_all_day = 1 * 24 * 60 * 60;
	
    /// <summary>
    /// Next position in m_now_task.m_type to try as a fallback. It is set to 1 before each
    /// top-level time_action because position 0 is the first try.
    /// </summary>
    private int m_task_index;
    private List<s_t_task> m_tasks = new List<s_t_task>();
    private s_t_task m_now_task = new s_t_task();
    private bool isPause = false;
    void Start()
    {
        load_txt();
        // Each default is written only when its key is missing, so saved progress survives
        // restarts.
        if (!PlayerPrefs.HasKey("world_time"))
        {
            PlayerPrefs.SetString("world_time", timer.now().ToString());
        }

        if (!PlayerPrefs.HasKey("DaysOfGameOperation"))
        {
            PlayerPrefs.SetInt("DaysOfGameOperation", 1);
        }

        if (!PlayerPrefs.HasKey("game_time"))
        {
            // 6 * 3600, so a new game starts at 06:00 game time.
            PlayerPrefs.SetInt("game_time", 6 * 60 * 60);
        }

        if (!PlayerPrefs.HasKey("now_task_id"))
        {
            PlayerPrefs.SetInt("now_task_id", 9999);
        }
    }
    public void OnStart()
    {
        start_time();
    }

    private void load_txt()
    {
        dbc d = new dbc();
        d.load_txt("director");
        for (int i = 0; i < d.get_y(); i++)
        {
            s_t_schedule item = new s_t_schedule();
            item.m_id = int.Parse(d.get(0, i));
            item.m_name = d.get(1, i);
            item.m_icon = d.get(2, i);
            item.m_action = d.get(3, i).Replace("\"", string.Empty);
            item.m_type = int.Parse(d.get(4, i));
            // Invariant culture parses '.' decimals the same in every locale.
            item.m_start_time = float.Parse(d.get(5, i), CultureInfo.InvariantCulture);
            item.m_end_time = float.Parse(d.get(6, i), CultureInfo.InvariantCulture);
            // TryParse leaves 0 for empty or bad text, and 0 means "no item" to get_item_num and
            // cost_item_num. The later int.Parse columns throw on such text.
            int.TryParse(d.get(7, i), out item.m_need_id_0);
            int.TryParse(d.get(8, i), out item.m_need_id_1);
            int.TryParse(d.get(9, i), out item.m_need_id_2);
            int.TryParse(d.get(10, i), out item.m_need_id_3);
            int.TryParse(d.get(11, i), out item.m_cast_id_0);
            item.m_cast_num_0 = int.Parse(d.get(12, i));
            item.m_cast_id_1 = int.Parse(d.get(13, i));
            item.m_cast_num_1 = int.Parse(d.get(14, i));
            item.m_cast_id_2 = int.Parse(d.get(15, i));
            item.m_cast_num_2 = int.Parse(d.get(16, i));
            item.m_cast_id_3 = int.Parse(d.get(17, i));
            item.m_cast_num_3 = int.Parse(d.get(18, i));
            item.m_cast_id_4 = int.Parse(d.get(19, i));
            item.m_cast_num_4 = int.Parse(d.get(20, i));
            item.m_cast_id_5 = int.Parse(d.get(21, i));
            item.m_cast_num_5 = int.Parse(d.get(22, i));
            item.m_produce_id = int.Parse(d.get(23, i));
            item.m_produce_probability = int.Parse(d.get(24, i));
            m_schedules.Add(item);
        }
		
        dbc d_task = new dbc();
        d_task.load_txt("task");
        for (int i = 0; i < d_task.get_y(); i++)
        {
            s_t_task item = new s_t_task();
            item.m_id = int.Parse(d_task.get(0, i));
            item.m_action = d_task.get(1, i);
            item.m_need_action = d_task.get(2, i);
            // The three type columns keep their order: m_type[0] is tried first and the others are
            // fallbacks.
            item.m_type.Add(int.Parse(d_task.get(3, i)));
            item.m_type.Add(int.Parse(d_task.get(4, i)));
            item.m_type.Add(int.Parse(d_task.get(5, i)));
            item.m_start_time = float.Parse(d_task.get(6, i), CultureInfo.InvariantCulture);
            item.m_end_time = float.Parse(d_task.get(7, i), CultureInfo.InvariantCulture);
            m_tasks.Add(item);
        }
    }

    private void start_time()
    {
        if (!PlayerPrefs.HasKey("game_time"))
        {
            PlayerPrefs.SetInt("game_time", 6 * 60 * 60);
        }
        else
        {
            // When a saved clock exists, it is caught up with the time spent away.
            time_init();
        }
    }


    public void StartUpdateTime()
    {
        // The activity is played again unless time_update has just played a new task's one.
        int taskId = PlayerPrefs.GetInt("now_task_id");
        time_update();
        // Repeats first after 20 seconds, then every 20 seconds, until StopTimeUpdate cancels it.
        InvokeRepeating("time_update", 20f, 20f);
        if (PlayerPrefs.GetInt("now_task_id") == taskId)
        {
            now_schedule();
        }
    }

    /// <summary>
    /// Scans every task and keeps the last one that matches, so later rows win any overlap. If none
    /// matches, m_now_task keeps its previous value. The start is inclusive and the end exclusive,
    /// unlike time_action: a task from 8 to 9.5 covers 28800 &lt;= t &lt; 34200.
    /// </summary>
    private void get_task(int time)
    {
        float fSec = 60 * 60;
        float fTime = time;
        for (int i = 0; i < m_tasks.Count; i++)
        {
			// A start hour above the end hour marks a window that wraps past midnight: it holds
			// from its start to midnight and from midnight to its end.
			if(m_tasks[i].m_start_time > m_tasks[i].m_end_time){
				if (fTime >= m_tasks[i].m_start_time * fSec || fTime < m_tasks[i].m_end_time * fSec)
	            {
	                m_now_task = m_tasks[i];
	            }
				continue;
			}
			
            if (fTime >= m_tasks[i].m_start_time * fSec && fTime < m_tasks[i].m_end_time * fSec)
            {
                m_now_task = m_tasks[i];
            }
        }

         ManagerCtrl._instance.NowTask(m_now_task);
    }

    private int get_item_num(int id)
    {
        if (id == 0)
        {
            return 1;
        }
        int num = game_player._instance.get_item_num(id.ToString());
        return num <= 0 ? 0 : num;
    }

    private void cost_item_num(int id, int num)
    {
        if (id == 0)
        {
            return;
        }
        // These two ids, like 0, are never deducted.
        if (id == 2000001 || id == 2100001)
        {
            return;
        }
        game_player._instance.cost_item(id,num);
    }

    private void action(string name)
    {
        

        // An empty action sets now_task_id to 99 and reruns time_update at once instead of playing
        // anything.
        if (name == string.Empty)
        {
            PlayerPrefs.SetInt("now_task_id", 99);
            time_update();
            return;
        }
        Debug.Log("Player : " + name);
        ManagerCtrl._instance.GameUpdateBehaviour(name, m_now_schedule);
    }

    /// <summary>
    /// A row qualifies when its type matches, its hour window holds time (both ends inclusive,
    /// wrapped when start &gt; end), every need item is held and cast items 0 to 4 are held in
    /// their amounts. Cast slot 5 is neither checked nor paid.
    /// </summary>
    private bool time_action(int time, int type)
    {
        float fSec = 60 * 60;
        float fTime = time;
        List<s_t_schedule> list = new List<s_t_schedule>();
        for (int i = 0; i < m_schedules.Count; i++)
        {
            if (m_schedules[i].m_type != type)
            {
                continue;
            }
            if (m_schedules[i].m_start_time != m_schedules[i].m_end_time)
            {
				if(m_schedules[i].m_start_time > m_schedules[i].m_end_time){
					if (m_schedules[i].m_start_time * fSec > fTime && m_schedules[i].m_end_time * fSec < fTime)
					{
						continue;
					}
				}
				else if (m_schedules[i].m_start_time * fSec > fTime || m_schedules[i].m_end_time * fSec < fTime)
                {
                    continue;
                }
            }

            if (get_item_num(m_schedules[i].m_need_id_0) == 0 ||
                get_item_num(m_schedules[i].m_need_id_1) == 0 ||
                get_item_num(m_schedules[i].m_need_id_2) == 0 ||
                get_item_num(m_schedules[i].m_need_id_3) == 0)
            {
                continue;
            }

            if (get_item_num(m_schedules[i].m_cast_id_0) < m_schedules[i].m_cast_num_0 ||
                get_item_num(m_schedules[i].m_cast_id_1) < m_schedules[i].m_cast_num_1 ||
                get_item_num(m_schedules[i].m_cast_id_2) < m_schedules[i].m_cast_num_2 ||
                get_item_num(m_schedules[i].m_cast_id_3) < m_schedules[i].m_cast_num_3 ||
                get_item_num(m_schedules[i].m_cast_id_4) < m_schedules[i].m_cast_num_4)
            {
                continue;
            }
            list.Add(m_schedules[i]);
        }
        if (list.Count == 0)
        {
            // Example: with m_type {5, 6, 0}, a call with type 5 and no rows tries 6 at index 1.
            // If that also fails, it reaches the 0 at index 2 and returns false.
            if (m_now_task.m_type.Count > 1)
            {
                // A type of 0, or the end of the type list, ends the fallback chain. m_task_index
                // must be reset to 1 by the caller before each top-level call.
                if (m_task_index >= m_now_task.m_type.Count || m_now_task.m_type[m_task_index] == 0)
                {
                    return false;
                }
                else if (time_action(time, m_now_task.m_type[m_task_index++]))
                {
                    return true;
                }
            }

            return false;
        }


        // Keeping the current row's type counts as success with no new pick, cost or produce.
        if (type == m_now_schedule.m_type)
        {
            return true;
        }

        // For types 5, 6 and 8 ManagerCtrl.EnjoyFood may choose. A row with a nonzero first cast
        // id is taken without the costs and produce roll below.
        if (type == 5 || type == 6 || type == 8)
        {
            m_now_schedule=ManagerCtrl._instance.EnjoyFood(type, list);
            if (m_now_schedule.m_cast_id_0 != 0)
            {
                return true;
            }
        }

        m_now_schedule = list[UnityEngine.Random.Range(0,list.Count)];

        // The same leisure (type 11) activity as the last one saved is rejected and the pick is
        // redone, unless it is the only row that fits.
        if (m_now_schedule.m_type == 11 && PlayerPrefs.GetInt("now_schedule_type") == 11 && m_now_schedule.m_action == PlayerPrefs.GetString("now_action_name") && list.Count > 1)
        {
            UpdateLeisureState();
            return time_action(time, type);
        }

        cost_item_num(m_now_schedule.m_cast_id_0, m_now_schedule.m_cast_num_0);
        cost_item_num(m_now_schedule.m_cast_id_1, m_now_schedule.m_cast_num_1);
        cost_item_num(m_now_schedule.m_cast_id_2, m_now_schedule.m_cast_num_2);
        cost_item_num(m_now_schedule.m_cast_id_3, m_now_schedule.m_cast_num_3);
        cost_item_num(m_now_schedule.m_cast_id_4, m_now_schedule.m_cast_num_4);

        // Random.Range(0, 100) gives 0 to 99, so a probability of 30 succeeds on 0 to 29, a 30%
        // chance.
        if (UnityEngine.Random.Range(0, 100) < m_now_schedule.m_produce_probability)
        {
            PlayerPrefs.SetInt("produce", m_now_schedule.m_produce_id);
            game_player._instance.add_Behavior_num(m_now_schedule.m_produce_id, 1);
        }
        return true;
    }
    public s_t_schedule now_schedule()
    {
        // With a chosen row, its action plays. An icon whose "collection" key is missing is then
        // reported as new. Without a row, the saved action name is replayed and null returned.
        if (m_now_schedule.m_id != 0)
        {
            action(m_now_schedule.m_action);

            //如果是物品，并且，玩家没有获得，则执行获得物品逻辑
            if (m_now_schedule.m_icon != string.Empty && m_now_schedule.m_icon != null)
            {
                string pp = "collection" + m_now_schedule.m_icon;
                if (!PlayerPrefs.HasKey(pp))
                {
                    ManagerCtrl._instance.NewCollection(m_now_schedule.m_icon);
                }
            }
            return m_now_schedule;
        }
        else
        {

            action(PlayerPrefs.GetString("now_action_name"));
        }
        return null;
    }

    private void time_init()
    {
        // d is the elapsed units. d_r is 300, so each catch-up step covers 900 game seconds.
        int d = (int)((timer.now() - ulong.Parse(PlayerPrefs.GetString("world_time"))) / 1000);
        int d_r = 50 * 2 * 3;
        ManagerCtrl._instance.LastLoginInterval(d);

        ManagerCtrl._instance.LastGameTimeInterval(d * 3);

        int t = PlayerPrefs.GetInt("game_time");
        int t_end = t;
        get_task(t);
        int taskId = PlayerPrefs.GetInt("now_task_id");
        // If the task is unchanged and the new time stays before its end, the clock simply
        // advances. For a type-11 activity, a gap of 400 or more units also sets now_task_id to
        // 99.
        if (taskId == m_now_task.m_id && t + d * 3 < m_now_task.m_end_time * 60 * 60)
        {
            PlayerPrefs.SetInt("game_time", t + d * 3);
            PlayerPrefs.SetString("world_time", timer.now().ToString());
            ManagerCtrl._instance.GameUpdateTime(t + d * 3);
            if (PlayerPrefs.GetInt("now_schedule_type") == 11)
            {
                if (d >= 400)
                {
                    PlayerPrefs.SetInt("now_task_id", 99);
                }
            }
            return;
        }
        else if (taskId == m_now_task.m_id && t + d * 3 >= m_now_task.m_end_time * 60 * 60)
        {
            int ss = d * 3;
            // Real time left after the current task ends. Example: t=30000, d=1000, end=9h (32400)
            // leaves 600 game seconds, so d=200 and t=32400.
            d = (t + ss - (int)(m_now_task.m_end_time * 60 * 60)) / 3;
            t = (int)(m_now_task.m_end_time * 60 * 60);
        }

        // Catch-up goes in steps, picking a task and activity at each. A failed pick stops the
        // clock at that task's start. Example: d = 700 steps 300, then 300, then the remaining
        // 100, for 2100 game seconds in all.
        if (d > d_r)
        {
            while (d > d_r)
            {
                m_task_index = 1;
                t = game_time(t + d_r * 3);
                d -= d_r;
                get_task(t);
                if (time_action(t, m_now_task.m_type[0]))
                {
                    t_end = t;
                }
                else
                {
                    t_end = (int)(m_now_task.m_start_time * 60 * 60);
                    PlayerPrefs.DeleteKey("now_action_name");
                    m_now_schedule = new s_t_schedule();
                    break;
                }

                if (d <= d_r)
                {
                    m_task_index = 1;
                    t = game_time(t + d * 3);
                    get_task(t);
                    if (time_action(t, m_now_task.m_type[0]))
                    {
                        t_end = t;
                    }
                    else
                    {
                        PlayerPrefs.DeleteKey("now_action_name");
                        m_now_schedule = new s_t_schedule();

                        t_end = (int)(m_now_task.m_start_time * 60 * 60);
                    }
                    break;
                }
            }
        }
        else
        {
            m_task_index = 1;
            t = game_time(t + d * 3);
            get_task(t);
            if (time_action(t, m_now_task.m_type[0]))
            {
                t_end = t;
            }
            else
            {
                PlayerPrefs.DeleteKey("now_action_name");
                m_now_schedule = new s_t_schedule();

                t_end = (int)(m_now_task.m_start_time * 60 * 60);
            }
        }


        // world_time is reset with game_time, so the next update measures only from now.
        ManagerCtrl._instance.GameUpdateTime(t_end);
        PlayerPrefs.SetInt("game_time", t_end);
        PlayerPrefs.SetString("world_time", timer.now().ToString());
    }

    public void UpdateLeisureState()
    {
        m_now_schedule = new s_t_schedule();
    }

    /// <summary>
    /// Subtracts at most one day and reports a new day. For example, 86000 + 900 = 86900 becomes
    /// 500, while exactly 86400 is not wrapped.
    /// </summary>
    private int game_time(int time)
    {
        if (time > m_all_day)
        {
			ManagerCtrl._instance.GameRuntimeDay();
            time -= m_all_day;
        }
        return time;
    }

    private void time_update()
    {
        UInt64 d = (timer.now() - ulong.Parse(PlayerPrefs.GetString("world_time"))) / 1000;

        int t = game_time(PlayerPrefs.GetInt("game_time") + (int)d * 3);

        get_task(t);
        int taskId = PlayerPrefs.GetInt("now_task_id");
        m_task_index = 1;
        // A new pick happens only when the found task's id differs from the saved now_task_id.
        // When none fits, the clock is held at the task's start and ManagerCtrl is told the task's
        // needed action.
        if (taskId != m_now_task.m_id)
        {
            if (time_action(t, m_now_task.m_type[0]))
            {
                now_schedule();
            }
            else
            {
                PlayerPrefs.DeleteKey("now_action_name");
                ManagerCtrl._instance.GameUpdateTime((int)(m_now_task.m_start_time * 60 * 60));
                PlayerPrefs.SetInt("game_time", (int)(m_now_task.m_start_time * 60 * 60));
                PlayerPrefs.SetString("world_time", timer.now().ToString());
                ManagerCtrl._instance.PlayerNeedDirector(m_now_task.m_need_action);
                return;
            }
        }
        ManagerCtrl._instance.GameUpdateTime(t);
        PlayerPrefs.SetInt("game_time", t);
        PlayerPrefs.SetString("world_time", timer.now().ToString());
    }

    public void JumpToNextNode()
    {
        // Tasks are indexed by m_id + 1, so task ids must equal their row positions.
        if (m_now_task.m_id + 1 >= m_tasks.Count)
        {
            // From the day's last task the jump passes midnight: a new game day.
            ManagerCtrl._instance.GameRuntimeDay();
            m_now_task = m_tasks[0];
        }
        else
        {
            m_now_task = m_tasks[m_now_task.m_id + 1];
        }
        m_task_index = 1;
        int t = game_time((int)(m_now_task.m_start_time * 60 * 60));
        // Passes the game seconds skipped: the new task's start minus the saved game_time.
        ManagerCtrl._instance.JumpUpdateRandom(t - PlayerPrefs.GetInt("game_time"));
        get_task(t);
        if (time_action(t, m_now_task.m_type[0]))
        {
            now_schedule();
        }
        else
        {
            PlayerPrefs.DeleteKey("now_action_name");
            ManagerCtrl._instance.GameUpdateTime((int)(m_now_task.m_start_time * 60 * 60));
            PlayerPrefs.SetInt("game_time", (int)(m_now_task.m_start_time * 60 * 60));
            PlayerPrefs.SetString("world_time", timer.now().ToString());
            ManagerCtrl._instance.PlayerNeedDirector(m_now_task.m_need_action);
            return;
        }

        ManagerCtrl._instance.GameUpdateTime(t);
        PlayerPrefs.SetInt("game_time", t);
        PlayerPrefs.SetString("world_time", timer.now().ToString());
    }

    void OnApplicationPause(bool pause)
    {	
		//游戏被切换暂停
        if (!pause && isPause && PlayerPrefs.GetInt ("NewTrainGameInitValue") > 0)
        {
            time_init();
            time_update();
        }
        else
        {
            isPause = true;
        }
    }

    public void StartTimeUpdate()
    {
        // Same sequence as StartUpdateTime: the saved activity replays only if the first update
        // left the task id unchanged.
        int taskId = PlayerPrefs.GetInt("now_task_id");
        time_update();
        InvokeRepeating("time_update", 20f, 20f);
        if (PlayerPrefs.GetInt("now_task_id") == taskId)
        {
            now_schedule();
        }
    }

    public void StopTimeUpdate()
    {
        // Cancels every pending Invoke on this component, which stops the 20-second updates.
        CancelInvoke();
    }

}
