/*
 * Picks, saves and shows a wished-for food item and water item for the current stretch of game
 * time. Start restores the saved IDs and slot number from PlayerPrefs. OpenWishFoodPage hides the
 * calling UI and, when neither ID is saved, runs ShowWishFood, whose CurrentTime call may draw and
 * save new IDs. It then fills the one-item or two-item layout of m_WishFoodPage and the five-row
 * date list. The fields m_foodID, m_waterID, m_foodTyge and m_foodTime, with the keys WishFoodID,
 * WishWaterID and WishFoodTyge, are the state shared by these steps.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class WishFood : MonoBehaviour {

	/// <summary>
	/// Set together with m_foodID only by RandomWishFood; the schedule-based draws change only the
	/// ID.
	/// </summary>
	public string m_foodName;
	/// <summary>
	/// Range text from CurrentTime. In two-item slots it holds the food range and the water range
	/// joined by '/', which OpenWishFoodPage splits.
	/// </summary>
	public string m_foodTime;
	public int m_foodID;
	public int m_waterID;
	/// <summary>
	/// Slot number 1 to 7 chosen by CurrentTime and saved as WishFoodTyge. A slot's IDs are redrawn
	/// only when this differs from the slot being entered.
	/// </summary>
	public int m_foodTyge;
	/// <summary>
	/// Set in Awake by the first instance only; later instances leave it pointing at the first.
	/// </summary>
	public static WishFood _instance;
	public GameObject m_WishFoodPage;
	/// <summary>
	/// UI object hidden while the page is open and shown again by the close button.
	/// </summary>
	GameObject m_callTarget;
	/// <summary>
	/// Parent of the Tips1..Tips5 and time1..time5 labels filled by OnUpdateDate.
	/// </summary>
	public Transform m_Date;
	private void Awake()
	{
		if (_instance == null) {
			_instance = this;
		}
	}
	
	void Start () 
	{
		// A missing key leaves the field at its serialized value.
		if (PlayerPrefs.HasKey("WishFoodID")){
			m_foodID = PlayerPrefs.GetInt ("WishFoodID");
		}

		if (PlayerPrefs.HasKey("WishFoodTyge")){
			m_foodTyge = PlayerPrefs.GetInt ("WishFoodTyge");
		}

		if (PlayerPrefs.HasKey("WishWaterID")){
			m_waterID = PlayerPrefs.GetInt ("WishWaterID");
		}
	}

	//时间:foodTime显示获取愿望食物时间
	public void ShowWishFood(int gameTime)
	{

		// CurrentTime can also draw and save new IDs, so this must run before the page reads
		// m_foodID or m_waterID.
		m_foodTime = CurrentTime(gameTime);
	}

	/// <summary>
	/// Returns the page after filling it. The saved keys choose the layout: both keys give "two",
	/// food only or water only gives "one".
	/// </summary>
	public GameObject OpenWishFoodPage(GameObject CallTarget)
	{
		if (CallTarget != null) {
			m_callTarget = CallTarget;
			m_callTarget.SetActive (false);
		}
		// A fresh draw happens only when neither ID is saved. It uses the stored game_time, in
		// game seconds since midnight.
		if (!PlayerPrefs.HasKey ("WishFoodID") && !PlayerPrefs.HasKey ("WishWaterID")) {
			ShowWishFood (PlayerPrefs.GetInt ("game_time"));
		}		

		if (PlayerPrefs.HasKey ("WishFoodID") && PlayerPrefs.HasKey ("WishWaterID")) {
			m_WishFoodPage.transform.Find("one").gameObject.SetActive(false);
			m_WishFoodPage.transform.Find("two").gameObject.SetActive(true);
			// Times[1] needs a '/' in m_foodTime, as in the two-range strings of slots 1, 3 and 6.
			string[] Times = m_foodTime.Split('/');
			s_t_item item = game_data._instance.get_t_item(m_foodID);
			m_WishFoodPage.transform.Find("two/des1").GetComponent<UILabel>().text = item.name;
			m_WishFoodPage.transform.Find("two/time1").GetComponent<UILabel>().text = Times[0];
			// Icons load from Resources under "ui/icon/" plus the item's icon name.
			m_WishFoodPage.transform.Find("two/icon1").GetComponent<UITexture>().mainTexture = Resources.Load("ui/icon/" + item.icon) as Texture;
			
			item = game_data._instance.get_t_item(m_waterID);
			m_WishFoodPage.transform.Find("two/des2").GetComponent<UILabel>().text = item.name;
			m_WishFoodPage.transform.Find("two/time2").GetComponent<UILabel>().text = Times[1];
			
			m_WishFoodPage.transform.Find("two/icon2").GetComponent<UITexture>().mainTexture = Resources.Load("ui/icon/" + item.icon) as Texture;
			
			m_WishFoodPage.SetActive(true);
		}else if (!PlayerPrefs.HasKey("WishWaterID"))
		{
			
			s_t_item item = game_data._instance.get_t_item(m_foodID);
			m_WishFoodPage.transform.Find("one").gameObject.SetActive(true);
			m_WishFoodPage.transform.Find("two").gameObject.SetActive(false);
			m_WishFoodPage.transform.Find("one/des").GetComponent<UILabel>().text = item.name;
			m_WishFoodPage.transform.Find("one/time").GetComponent<UILabel>().text = m_foodTime;
			
			m_WishFoodPage.transform.Find("one/icon").GetComponent<UITexture>().mainTexture = Resources.Load("ui/icon/" + item.icon) as Texture;
			m_WishFoodPage.SetActive(true);
		}
		else if (!PlayerPrefs.HasKey("WishFoodID"))
		{

            s_t_item item = game_data._instance.get_t_item(m_waterID);
            m_WishFoodPage.transform.Find("one").gameObject.SetActive(true);
            m_WishFoodPage.transform.Find("two").gameObject.SetActive(false);
            m_WishFoodPage.transform.Find("one/des").GetComponent<UILabel>().text = item.name;
            m_WishFoodPage.transform.Find("one/time").GetComponent<UILabel>().text = m_foodTime;
            m_WishFoodPage.transform.Find("one/icon").GetComponent<UITexture>().mainTexture = Resources.Load("ui/icon/" + item.icon) as Texture;
            m_WishFoodPage.SetActive(true);
        }
        // The date list is refreshed on every open, whichever layout was shown.
        OnUpdateDate();
		return m_WishFoodPage;
		
	}
	/// <summary>
	/// Builds the five-row list around the current task. For each id from near_task_ids it reads
	/// the language entry "data_notice" plus the id, strips double quotes and splits at commas:
	/// part 0 goes to TipsN and part 1 to timeN. For example, task 0 gives the keys for 19, 20, 0,
	/// 1 and 2. Each entry needs at least one comma.
	/// </summary>
	void OnUpdateDate(){
		int[] indexes = near_task_ids (ManagerCtrl._instance.m_now_task.m_id);
		string[] strTemp = game_data._instance.get_t_language ("data_notice" + indexes [0].ToString ()).Replace ("\"", string.Empty).Split (',');
		m_Date.Find ("Tips1").GetComponent<UILabel> ().text = strTemp [0];
		m_Date.Find ("time1").GetComponent<UILabel> ().text = strTemp [1];
		strTemp = game_data._instance.get_t_language ("data_notice" + indexes [1].ToString ()).Replace ("\"", string.Empty).Split (',');
		m_Date.Find ("Tips2").GetComponent<UILabel> ().text = strTemp [0];
		m_Date.Find ("time2").GetComponent<UILabel> ().text = strTemp [1];
		strTemp = game_data._instance.get_t_language ("data_notice" + indexes [2].ToString ()).Replace ("\"", string.Empty).Split (',');
		m_Date.Find ("Tips3").GetComponent<UILabel> ().text = strTemp [0];
		m_Date.Find ("time3").GetComponent<UILabel> ().text = strTemp [1];
		strTemp = game_data._instance.get_t_language ("data_notice" + indexes [3].ToString ()).Replace ("\"", string.Empty).Split (',');
		m_Date.Find ("Tips4").GetComponent<UILabel> ().text = strTemp [0];
		m_Date.Find ("time4").GetComponent<UILabel> ().text = strTemp [1];
		strTemp = game_data._instance.get_t_language ("data_notice" + indexes [4].ToString ()).Replace ("\"", string.Empty).Split (',');
		m_Date.Find ("Tips5").GetComponent<UILabel> ().text = strTemp [0];
		m_Date.Find ("time5").GetComponent<UILabel> ().text = strTemp [1];
	}




	void OnClick(GameObject obj)
	{
		if (obj.name == "close") 
		{
			// Unity's bool conversion is false for a null or destroyed object. The fallback is the
			// train main page GUI, which is stored for later closes.
			if (m_callTarget) {
				m_callTarget.SetActive (true);
			} else {
				m_callTarget = TrainMainPage._instance.m_gui;
				m_callTarget.SetActive (true);
			}
			m_WishFoodPage.SetActive(false);
		}
	}


	/// <summary>
	/// Maps game seconds since midnight to a slot. Up to 34200 (9.5 h) is slot 1. Slot 2 runs to
	/// 36000, slot 3 to 45000, slot 4 to 46800, slot 5 to 52200, slot 6 to 64800 and slot 7 to
	/// 66600. Each upper bound is inclusive, and later times fall back to slot 1. Returns the
	/// slot's range text.
	/// </summary>
	string CurrentTime(int time)
	{
        
        if (time <= 34200)
		{
			// Slot 1 draws water for 36000 and food for 34200 from the schedule rows and saves
			// both. A second call in the same slot only returns the text.
			if (m_foodTyge != 1)
			{
				time_action_water(36000,8,ManagerCtrl._instance.m_schedule.m_schedules);
				time_action(34200,5,ManagerCtrl._instance.m_schedule.m_schedules);
				Debug.Log(m_foodTime);
				Debug.Log(m_foodName);
				Debug.Log(m_foodID);
				PlayerPrefs.SetInt("WishWaterID",m_waterID);
				PlayerPrefs.SetInt("WishFoodID",m_foodID);
				m_foodTyge = 1;
				PlayerPrefs.SetInt("WishFoodTyge",m_foodTyge);
			}
			return "09:30~10:00/10:00~10:30";

		}
		else if (time <= 36000 && time>34200)
		{
            if (m_foodTyge != 2)
			{
				// Slot 2 drops the food key, so the page shows water alone. A saved water ID is
				// kept, otherwise one is drawn.
				PlayerPrefs.DeleteKey("WishFoodID");
				m_foodTyge = 2;
				PlayerPrefs.SetInt("WishFoodTyge",m_foodTyge);
				if (PlayerPrefs.HasKey("WishWaterID")){
					m_waterID = PlayerPrefs.GetInt ("WishWaterID");
				}else{
					time_action_water(36000,8,ManagerCtrl._instance.m_schedule.m_schedules);
					PlayerPrefs.SetInt("WishWaterID",m_waterID);
				}
			}
			return "10:00~10:30";


		}
        else if (time <= 45000 && time > 36000)
		{
			if (m_foodTyge != 3)
			{
				// Slot 3 draws food for 45000 and water for 46800, like slot 1.
				time_action(45000,5,ManagerCtrl._instance.m_schedule.m_schedules);
				time_action_water(46800,8,ManagerCtrl._instance.m_schedule.m_schedules);
				PlayerPrefs.SetInt("WishWaterID",m_waterID);
				PlayerPrefs.SetInt("WishFoodID",m_foodID);
				m_foodTyge = 3;
				PlayerPrefs.SetInt("WishFoodTyge",m_foodTyge);
			}
			
			return "12:30~13:00/13:00~13:30";
			
			
		}
        else if (time <= 46800 && time > 45000)
		{
			if (m_foodTyge != 4)
			{
				PlayerPrefs.DeleteKey("WishFoodID");
				m_foodTyge = 4;
				PlayerPrefs.SetInt("WishFoodTyge",m_foodTyge);
				if (PlayerPrefs.HasKey("WishWaterID")){
					m_waterID = PlayerPrefs.GetInt ("WishWaterID");
				}else{
					time_action_water(46800,8,ManagerCtrl._instance.m_schedule.m_schedules);
					PlayerPrefs.SetInt("WishWaterID",m_waterID);
				}
			}

			return "13:00~13:30";


		}
        else if (time <= 52200 && time > 46800)
		{
			

			if (m_foodTyge != 5)
			{
				// Slot 5 draws food from item list 22 instead of the schedule and drops the water
				// key, so only food shows.
				RandomWishFood(22);
				PlayerPrefs.DeleteKey("WishWaterID");
				PlayerPrefs.SetInt("WishFoodID",m_foodID);
				m_foodTyge = 5;
				PlayerPrefs.SetInt("WishFoodTyge",m_foodTyge);
			}
			
			return "14:30~15:00";
			
			
		}
        else if (time <= 64800 && time > 52200)
		{
			if (m_foodTyge != 6)
			{
				time_action_water(66600,8,ManagerCtrl._instance.m_schedule.m_schedules);
				time_action(64800,5,ManagerCtrl._instance.m_schedule.m_schedules);
				PlayerPrefs.SetInt("WishWaterID",m_waterID);
				PlayerPrefs.SetInt("WishFoodID",m_foodID);
				m_foodTyge = 6;
				PlayerPrefs.SetInt("WishFoodTyge",m_foodTyge);
			}

			return "18:00~18:30/18:30~19:00";
			
			
		}
        else if (time <= 66600 && time > 64800)
		{

			if (m_foodTyge != 7)
			{
				PlayerPrefs.DeleteKey("WishFoodID");
				m_foodTyge = 7;
				PlayerPrefs.SetInt("WishFoodTyge",m_foodTyge);
				if (PlayerPrefs.HasKey("WishWaterID")){
					m_waterID = PlayerPrefs.GetInt ("WishWaterID");
				}else{
					time_action_water(66600,8,ManagerCtrl._instance.m_schedule.m_schedules);
					PlayerPrefs.SetInt("WishWaterID",m_waterID);
				}
			}
			return "18:30~19:00";
			
			
		}
        else
        {
			// Times after 66600, for example 70000, reuse slot 1's draw and text.
			if (m_foodTyge != 1)
			{
				time_action_water(36000,8,ManagerCtrl._instance.m_schedule.m_schedules);
				time_action(34200,5,ManagerCtrl._instance.m_schedule.m_schedules);
				Debug.Log(m_foodTime);
				Debug.Log(m_foodName);
				Debug.Log(m_foodID);
				PlayerPrefs.SetInt("WishWaterID",m_waterID);
				PlayerPrefs.SetInt("WishFoodID",m_foodID);
				m_foodTyge = 1;
				PlayerPrefs.SetInt("WishFoodTyge",m_foodTyge);
			}
			return "09:30~10:00/10:00~10:30";
		}
	}


    // 随机食物ID
    s_t_item RandomWishFood(int type)
    {
        // Random.Range with int bounds excludes the maximum, so index falls in 0 to Count - 1.
        List<int> itemIds = game_data._instance.get_itemList(type);
        int index = UnityEngine.Random.Range(0, itemIds.Count);
        s_t_item item = game_data._instance.get_t_item(itemIds[index]);
        m_foodName = item.name;
        m_foodID = item.id;
        return item;
    }
    //水的随机
    s_t_item RandomWishWater()
    {
        // Like RandomWishFood, but it uses item list 21 and sets only m_waterID.
        List<int> itemIds = game_data._instance.get_itemList(21);
        int index = UnityEngine.Random.Range(0,itemIds.Count);
        s_t_item item = game_data._instance.get_t_item(itemIds[index]);
        m_waterID = item.id;
        return item;
    }

    //私有，提取出director.txt里面符合条件的食物，存入集合中
    private bool time_action(int time, int type, List<s_t_schedule> m_schedules)
    {

        // Keeps the schedule rows of the given type whose hour window holds time (hours times
        // 3600, both ends inclusive), then stores a random row's first cast id in m_foodID.
        float fSec = 60 * 60;
        float fTime = time;
        List<s_t_schedule> list = new List<s_t_schedule>();
        for (int i = 0; i < m_schedules.Count; i++)
        {
            if (m_schedules[i].m_type != type)
            {
                continue;
            }
            // Equal start and end hours make a row fit at any time.
            if (m_schedules[i].m_start_time != m_schedules[i].m_end_time)
            {
                // A start above the end wraps past midnight, and only times strictly between them
                // are excluded. For example, with start 22 and end 6, 34200 lies between 21600 and
                // 79200, so the row is skipped.
                if (m_schedules[i].m_start_time > m_schedules[i].m_end_time)
                {
                    if (m_schedules[i].m_start_time * fSec > fTime && m_schedules[i].m_end_time * fSec < fTime)
                    {
                        continue;
                    }
                }
                else if (m_schedules[i].m_start_time * fSec > fTime ||
                    m_schedules[i].m_end_time * fSec < fTime)
                {
                    continue;
                }

            }
            if (m_schedules[i].m_cast_id_0 == 2000001)
            {
                continue;
            }
            else
            {
                list.Add(m_schedules[i]);
            }
        }

        s_t_schedule m_now_schedule = list[UnityEngine.Random.Range(0, list.Count)];
        // The result is delivered through m_foodID.
        m_foodID = m_now_schedule.m_cast_id_0;

        return false;
    }

    private bool time_action_water(int time, int type, List<s_t_schedule> m_schedules)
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
                if (m_schedules[i].m_start_time > m_schedules[i].m_end_time)
                {
                    if (m_schedules[i].m_start_time * fSec > fTime && m_schedules[i].m_end_time * fSec < fTime)
                    {
                        continue;
                    }
                }
                else if (m_schedules[i].m_start_time * fSec > fTime ||
                    m_schedules[i].m_end_time * fSec < fTime)
                {
                    continue;
                }

            }
            // Same filter as time_action, but this one excludes a different first cast id and
            // writes m_waterID.
            if (m_schedules[i].m_cast_id_0 == 2100001)
            {
                continue;
            }
            else
            {
                list.Add(m_schedules[i]);
            }
        }

        s_t_schedule m_now_schedule = list[UnityEngine.Random.Range(0, list.Count)];

        m_waterID = m_now_schedule.m_cast_id_0;       
        
        return false;
    }



    private int get_item_num(int id)
    {
        // Id 0 counts as one held item, so an empty slot always passes a "have it" check. Negative
        // counts become 0.
        if (id == 0)
        {
            return 1;
        }
        int num = game_player._instance.get_item_num(id.ToString());
        return num <= 0 ? 0 : num;
    }

	/*
	 * 
	 * id          1~2~3
	 * id-2 id-1 id id+1 id+2
	 * 20           18 19 20 0 1
	 * 0        19 20 0 1 2
	 */
	private int[] near_task_ids(int id){
		// The four ids next to the ends of 0..20 wrap, so id 1 gives 20, 0, 1, 2, 3.
		if (id == 0) {
			return new int[]{19,20,0,1,2};
		}
		if (id == 20) {
			return new int[]{18,19,20,0,1};
		}
		if (id == 1) {
			return new int[]{20,0,1,2,3};
		}
		if (id == 19) {
			return new int[]{17,18,19,20,0};
		}
		// Other ids get no wrapping; id 5 gives 3 to 7.
		return new int[]{id-2,id-1,id,id+1,id+2};
	}
}
