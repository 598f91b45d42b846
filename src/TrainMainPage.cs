/*
 * Drives the main training screen. Button clicks are routed by object name to shop, gift,
 * backpack, calendar and other pages, and the opened page is usually recorded in m_OpenGui. A
 * message-center handler registered in Start shows or hides buttons and the whole panel when
 * broadcast message types arrive. The clock label, a countdown to the current task's end time, the
 * day and month calendar and a good-feeling level bar are refreshed from shared managers and
 * PlayerPrefs keys. PosePage routes the pose screen's buttons the same way and sends a click
 * notice after each one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Singleton MonoBehaviour that also receives message-center messages through IMessage; the first
/// instance to wake keeps _instance, and later ones leave it unchanged.
/// </summary>
public class TrainMainPage : MonoBehaviour, IMessage
{

#region 单例模式
	private void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
	}
    #region --静态变量--
    public static TrainMainPage _instance = null;
	#endregion

	#endregion

	void Start()
	{
		// The handler receives messages only from Start onward; OnDestroy removes it again.
		cmessage_center._instance.add_handle(this);

		_instance.UpdateCalendar();

		// Caches the full width of the progress bar background, which UpdateLevel scales the
		// filled bar against.
		bgBcheduleW = m_feel.transform.Find("BG/bg_schedule").GetComponent<UISprite>().width;
	}
	void OnEnable()
	{
		// The gift button is visible only while no "IsThereTodayGift" key is stored, and the check
		// reruns each time the object is enabled.
		if (!PlayerPrefs.HasKey("IsThereTodayGift"))
		{
			m_gui.transform.Find("bt_grft").gameObject.SetActive(true);
		}
		else
		{
			m_gui.transform.Find("bt_grft").gameObject.SetActive(false);
		}
	}
    #region --控制实例--
    public GameObject      m_gui;
    public GameObject      m_guiDay;
    public GameObject      m_guiMonth;
    public editRoles_gui   m_editRoles;
    public UILabel         m_dia;
    public UILabel         m_time;
    public GameObject      m_JumpTime;
    public GameObject      m_feel;

	/// <summary>
	/// Set by most click branches to the page they open; the recharge, help and hide branches leave
	/// it unchanged.
	/// </summary>
	public GameObject      m_OpenGui; //记录最近打开的的GUI

    /// <summary>
    /// Full pixel width of the schedule bar background, re-read before each ratio calculation in
    /// UpdateLevel.
    /// </summary>
    public int             bgBcheduleW;

	public JumpToNextNodeScript m_jumpToNextNodeScript;

	/// <summary>
	/// True while the main GUI is shown; hideAndShow flips it on each press.
	/// </summary>
	public bool            isHideOrShow = true;

    //-[]--[默认按钮]-------------------
	private void click(GameObject obj)
	{
		// Every click, whatever the button, first broadcasts Hide_SpeakBox before the button's own
		// action runs.
		s_message tmp_mes = new s_message();
		tmp_mes.m_type = "Hide_SpeakBox";
		cmessage_center._instance.add_message(tmp_mes);

		if (obj.name == "bt_help")
		{
			// The collider is off for one second so repeated taps are ignored while the hint is
			// shown.
			obj.GetComponent<BoxCollider>().enabled =  false;
			StartCoroutine(ManagerCtrl._instance.DelayFunc(1f, delegate {
				obj.GetComponent<BoxCollider>().enabled =  true;
			}));
			// Maps the current task's first type to a pair of hint keys, and only the first key of
			// the pair is sent. Types 5, 8, 2, 9, 4 and 12 have entries.
			Dictionary<int , List<string>> tmp_dic = new Dictionary<int , List<string>>();

			tmp_dic.Add(5, new List<string>(){"waltman_hint01","waltman_hint02"});
			tmp_dic.Add(8, new List<string>(){"waltman_hint03","waltman_hint04"});
			tmp_dic.Add(2, new List<string>(){"waltman_hint05","waltman_hint06"});
			tmp_dic.Add(9, new List<string>(){"waltman_hint09","waltman_hint10"});
			tmp_dic.Add(4, new List<string>(){"waltman_hint08","waltman_hint07"});
            tmp_dic.Add(12, new List<string>(){"waltman_hint11","waltman_hint12"});

			s_message new_message = new s_message();
			new_message.m_type = "Update_Speak_Demand";
			new_message.m_string.Add(tmp_dic[ManagerCtrl._instance.m_now_task.m_type[0]][0]);
			cmessage_center._instance.add_message(new_message);
		}
		else if (obj.name == "bt_shop")
		{
			m_OpenGui = ShopManager._instance.openShopGUI(m_gui);
		}
		else if (obj.name == "bt_jump")
		{
			if (ManagerCtrl.IsGameNormalRuntime)
			{
				m_jumpToNextNodeScript.openDialog();
			}
			else
			{
				sys._instance.prompt_dialog_box(game_data._instance.get_t_language("gift_notice09"));
			}
		}
		else if (obj.name == "bt_Dress")
		{
			LoadDressScene();
		}
		else if (obj.name == "bt_grft")
		{
			s_message speakMessage = new s_message();
			speakMessage.m_type = "Update_SpeakBox_Image";
			speakMessage.m_string.Add("waltman - say");
			cmessage_center._instance.add_message(speakMessage);

			// Checks run in order: a gift already taken today, then a non-normal runtime, then an
			// active schedule. The gift page opens only if none of them applies.
			if (PlayerPrefs.HasKey("IsThereTodayGift"))
			{
				s_message new_message = new s_message();
				new_message.m_type = "Update_Speak_Demand";
				new_message.m_string.Add("gift_notice06");
				new_message.m_bools.Add(false);
				cmessage_center._instance.add_message(new_message);
				return;
			}
			if (!ManagerCtrl.IsGameNormalRuntime)
			{
				s_message new_message = new s_message();
				new_message.m_type = "Update_Speak_Demand";
				new_message.m_string.Add("gift_notice09");
				new_message.m_bools.Add(false);
				cmessage_center._instance.add_message(new_message);
				return;
			}
			// A stored schedule type other than 11 blocks the gift page and selects the notice
			// key; for example, type 3 sends gift_notice02. Only the first key of each pair is
			// used. With no schedule key, or with type 11, control falls to the else branch.
			if (PlayerPrefs.HasKey("now_schedule_type") && PlayerPrefs.GetInt("now_schedule_type") != 11)
			{
				Debug.Log(PlayerPrefs.GetInt("now_schedule_type"));
				Dictionary<int , List<string>> tmp_dic = new Dictionary<int , List<string>>();
				tmp_dic.Add(2, new List<string>() {"gift_notice08", "waltman_hint02"});
				tmp_dic.Add(4, new List<string>() {"gift_notice05", "gift_notice05"});
				tmp_dic.Add(9, new List<string>() {"gift_notice05", "waltman_hint10"});
				tmp_dic.Add(12, new List<string>() {"gift_notice08", "waltman_hint12"});
				tmp_dic.Add(10, new List<string>() {"gift_notice07", "waltman_hint10"});
				tmp_dic.Add(8, new List<string>() {"gift_notice04", "waltman_hint12"});
				tmp_dic.Add(5, new List<string>() {"gift_notice03", "waltman_hint12"});
				tmp_dic.Add(6, new List<string>() {"gift_notice03", "waltman_hint12"});
				tmp_dic.Add(3, new List<string>() {"gift_notice02", "waltman_hint12"});
				tmp_dic.Add(7, new List<string>() {"gift_notice02", "waltman_hint12"});
				tmp_dic.Add(1, new List<string>() {"gift_notice01", "waltman_hint12"});

				s_message new_message = new s_message();
				new_message.m_type = "Update_Speak_Demand";
				new_message.m_string.Add(tmp_dic[PlayerPrefs.GetInt("now_schedule_type")][0]);
				new_message.m_bools.Add(false);
				cmessage_center._instance.add_message(new_message);
				return;
			}
			else
			{
				Debug.Log("打开礼品界面");
				m_OpenGui = GiftManagerPage._instance.OpenGiftsGUI(m_gui);
			}
		}
		else if (obj.name == "bt_memory")
		{
			Debug.Log("打开收藏界面");
			m_OpenGui = HoldingPageManager._instance.OpenHoldingPopup(HoldingPopup.select, m_gui);
		}
		else if (obj.name == "bt_lockers")
		{
			Debug.Log("打开背包界面");
			m_OpenGui = BackpackManager._instance.openShopGUI(m_gui);
		}
		else if (obj.name == "bt_mystrcal")
		{
			m_OpenGui = ShopManager._instance.openMystrcalGUI(m_gui);
		}
		else if (obj.name == "bt_masonry")
		{
			// The recharge page opens without being recorded in m_OpenGui.
			ShopManager._instance.openRechargeGUI(m_gui);
		}
		else if (obj.name == "bt_hideAndShow")
		{
			hideAndShow(obj);
		}
		else if (obj.name == "bt_Time")
		{
			Debug.Log("打开心愿食物说明");
			m_OpenGui = WishFood._instance.OpenWishFoodPage(m_gui);
		}
		else if (obj.name == "bt_calendar")
		{
			Debug.Log("打开日历");
			m_OpenGui = CalendarManager._instance.OpenCalendarPage(m_gui);
		}
		else if (obj.name == "bt_covered" || obj.name == "bt_closeLight")
		{
			// These overlay buttons hide themselves on tap; the light_state and bad_state messages
			// show them again.
			obj.SetActive(false);
		}
	}

	void LoadDressScene()
	{ 
		// The loading GUI is shown before the coroutine starts, so it is visible while the scene
		// loads.
		Loading._instance.showGui();
		StartCoroutine(LoadScene());
	}

	IEnumerator LoadScene()
	{
		// Waits one frame so the loading GUI can render before the async load begins.
		yield return null;
		// Loads the scene at build index 2 and holds back its activation.
		AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(2);
		async.allowSceneActivation = false; //表示场景切换完成后不会自动进行切换，必须手动激活：

		while (!async.isDone)
		{
			// While activation is held back, Unity stops progress at 0.9. Allowing activation then
			// lets the load finish and isDone become true, which ends the loop.
			if (async.progress >= 0.9f)
			{
				async.allowSceneActivation = true; //激活
			}
			yield return null;
		}
	}

	private void hideAndShow(GameObject obj) 
	{
		// Hiding scales m_gui from 1 to 0 over 0.3 s and rotates the button to 135 degrees. It
		// also opens the photo camera with no return GUI and hides the random reward objects.
		if (isHideOrShow == true)
		{
			sys._instance.add_scale_anim( m_gui, 0.3f, 1f, 0, 0);
			sys._instance.add_rot_anim( obj, 0.3f, obj.transform.localRotation.eulerAngles, new Vector3(0, 0, 135), 0);		
			isHideOrShow = false;

			PhotoManager._instance.openPhotoCam(null);
			//隐藏相关按键
			RandomReward_gui._instance.hideAllObj();
			//防止瞬点切换
			obj.GetComponent<BoxCollider>().enabled = false;
			obj.transform.Find("Sprite").gameObject.SetActive(false);
			StartCoroutine(ManagerCtrl._instance.DelayFunc(1f, delegate {
				obj.GetComponent<BoxCollider>().enabled =  true;
			}));
		}
		else
		{
			// Showing reverses the hide: m_gui scales back to 1, the button rotates to -45
			// degrees, the camera closes and the reward objects return.
			isHideOrShow = true;
            sys._instance.add_scale_anim( m_gui, 0.3f, 0, 1, 0);
			sys._instance.add_rot_anim( obj, 0.3f, obj.transform.localRotation.eulerAngles, new Vector3(0,0,-45), 0);		

			PhotoManager._instance.closeCam();
			RandomReward_gui._instance.ShowAllObj();

			//防止瞬点切换
			obj.GetComponent<BoxCollider>().enabled = false;
			// The button's Sprite child reappears after 0.3 s, matching the scale animation
			// length, and the collider comes back after 1 s.
			StartCoroutine(ManagerCtrl._instance.DelayFunc(0.3f, delegate {
				obj.transform.Find("Sprite").gameObject.SetActive(true);
			}));
			StartCoroutine(ManagerCtrl._instance.DelayFunc(1f, delegate {
				obj.GetComponent<BoxCollider>().enabled =  true;
				obj.transform.Find("Sprite").gameObject.SetActive(true);
			}));
		}

	}

	/// <summary>
	/// Handles the makeup file menu by item name; any other name does nothing.
	/// </summary>
	public void folderEvent(GameObject go)
	{
		if (go.name == "new")
		{
			// The left choice opens the save-makeup dialog, with m_gui passed as its one
			// parameter; the right choice calls initMakeup on this page.
			EventDelegate leftEvent = new EventDelegate();
			leftEvent.target = save_file._instance;
			leftEvent.methodName = "openMakeupDialog";
			leftEvent.parameters[0].value = m_gui;

			EventDelegate rightEvent = new EventDelegate();
			rightEvent.target = this;
			rightEvent.methodName = "initMakeup";

			string title = game_data._instance.get_t_language("button_know04");
			string message = game_data._instance.get_t_language("prompt_list2");
			string left = game_data._instance.get_t_language("button_know02");
			string right = game_data._instance.get_t_language("button_know03");
			select_dialog_box._instance.openSelectDialogBox(title, message, left, right, leftEvent, rightEvent);

		}
		else if (go.name == "save")
		{
			FileManager._instance.m_save.openMakeupDialog(m_gui);
		}
		else if (go.name == "list")
		{
			FileManager._instance.m_folder.openFileFolder(eFileType.MAKEUP, m_gui);
		}
		else if (go.name == "import")
		{ 
			ShareManager._instance.openImportPanel(eFileType.MAKEUP, m_gui);
		}
		else if (go.name == "share")
		{
			ShareManager._instance.openSharePanel(eFileType.MAKEUP, m_gui);
		}
	}

	/// <summary>
	/// Resets the worn makeup: lips, eyeopen, cheek and eyeshadow back to index 0.
	/// </summary>
	public void initMakeup()
	{
		ShopManager._instance.setUsedItemIndex(eBoothType.lips, 0);
		ShopManager._instance.setUsedItemIndex(eBoothType.eyeopen, 0);
		ShopManager._instance.setUsedItemIndex(eBoothType.cheek, 0);
		ShopManager._instance.setUsedItemIndex(eBoothType.eyeshadow, 0);
	}

//    [检测一天]--[检测时间]-------------------
    private void updateShowTime(string time) 
    {
        // Expects "hours/minutes"; for example, "9/5" shows "09:05". Each part is padded to two
        // digits before both display and parsing.
        string[] token = time.Split('/');
        m_time.text = string.Format("{0}:{1}",token[0].PadLeft(2,'0'),token[1].PadLeft(2,'0'));
        m_time.transform.Find("Label").GetComponent<LableBlinking>().UpdateTimeRot(int.Parse(token[0].PadLeft(2,'0')), int.Parse(token[1].PadLeft(2,'0')));
    }

	/// <summary>
	/// 更新现在的时间
	/// </summary>
	public void updateShowTime(int time) 
	{
		// Restarts the next-node countdown from the same time value before the clock label is set.
		JumpNodeShowTime(time);

		// time is in seconds since midnight. For example, 45300 gives 755 minutes, so Hours is 12
		// and Minutes is 35, shown as "12:35".
		int Minutes = (time/60) % 60;
		int Hours = (time/60)/60;

		m_time.text = string.Format("{0}:{1}", Hours.ToString().PadLeft(2, '0'), Minutes.ToString().PadLeft(2, '0'));
		m_time.GetComponent<LableBlinking>().UpdateTimeRot(Hours, Minutes);
	}

	Coroutine m_jumpNodeCountdown;

	public void JumpNodeShowTime(int time)
	{
		// This ends the previous countdown only; pending DelayFunc callbacks keep running.
		if (m_jumpNodeCountdown != null)
		{
			StopCoroutine(m_jumpNodeCountdown);
		}
		// The task end time is in hours and converted to seconds, and zero or negative means 24 h.
		// For example, an end of 18.5 gives 66600; minus a time of 45300, that leaves 21300.
		int endTime =  (int)(ManagerCtrl._instance.m_now_task.m_end_time*3600);
        if (endTime <= 0)
        {
            endTime = 24*3600;
        }
		endTime -= time;

		// Outside normal runtime, the old countdown is still stopped but no new one starts, so the
		// labels keep their last values.
		if (ManagerCtrl.IsGameNormalRuntime) 
		{
			m_jumpNodeCountdown = StartCoroutine(UpdateJumpNodeShowTime(endTime));
		}
	}

	/// <summary>
	/// 更新下个节点到的时间
	/// </summary>
	public IEnumerator UpdateJumpNodeShowTime(int endTime) 
	{
		// Each pass splits the remaining value into hours, minutes and seconds; for example, 21300
		// shows 05:55:00. A start value of 0 or less shows nothing.
		while (endTime > 0)
		{
			int Second = endTime % 60;
			int Minutes = (endTime / 60) % 60;
			int Hours = (endTime / 60) / 60;

			m_JumpTime.transform.Find("bg_time/Hours").GetComponent<UILabel>().text = Hours.ToString().PadLeft(2, '0');
			m_JumpTime.transform.Find("bg_time/Minutes").GetComponent<UILabel>().text = Minutes.ToString().PadLeft(2, '0');
			m_JumpTime.transform.Find("bg_time/second").GetComponent<UILabel>().text = Second.ToString().PadLeft(2, '0');

			// One unit is subtracted every 0.333 s, so the display counts down about three units
			// per real second.
			yield return new WaitForSeconds(0.333f);
			endTime--;
		}
	}

	#region --金钱更新--
	/// <summary>
	/// Refreshes the diamond label, then the level bar, then the calendar.
	/// </summary>
	public void UpdateDia()
	{
		m_dia.text = game_player._instance.get_dia().ToString();
		UpdateLevel();
		_instance.UpdateCalendar();
    }

	public void UpdateCalendar()
	{
		// The game date comes from the stored count of days the game has run. The month name comes
		// from a language key such as data_Month3 for month 3.
		DateTime calendarTime = ManagerCtrl._instance.GetGameDate(PlayerPrefs.GetInt("DaysOfGameOperation"));
		m_guiDay.GetComponent<UILabel>().text = calendarTime.Day.ToString();

		m_guiMonth.GetComponent<UILabel>().text = game_data._instance.get_t_language("data_Month" + calendarTime.Month.ToString());
	}

	public void UpdateDia(bool isEffect)
	{
		// true plays the diamond counter animation and refreshes its label. false plays the feel
		// panel animation and leaves the label unchanged. The sound plays in both cases.
		if (isEffect)
		{
			m_dia.transform.parent.GetComponent<Animator>().SetTrigger("Trigger");
			m_dia.text = game_player._instance.get_dia().ToString();
		}
		else
		{
			m_feel.GetComponent<Animator>().SetTrigger("Trigger");
		}

		sys._instance.play_sound( "sound/Others/Resource Acquisition");
	}

	#endregion

	#region --亲密度等级--
	/// <summary>
	/// Current good-feeling level as text. UpdateLevel resets it to "0" and then sets it, and
	/// GetNowLevel and LowerFeelGUI parse it.
	/// </summary>
	public string lever;

	/// <summary>
	/// Level row matched by the last UpdateLevel call; UpgradePrompt shows it.
	/// </summary>
	s_t_level now_level = new s_t_level();

    /// <summary>
    /// 升级后，更新界面里面的数据，等级更新
    /// </summary>
	public void UpdateLevel()
	{
		// Treats the level list as sorted by ascending experience. The three cases are: below the
		// first threshold, at or past the last, and in between.
		List<s_t_level> levlist = game_data._instance.get_LevelList();

		lever = "0";
		// Below the first threshold, the level is 0 and the bar fills toward that threshold. For
		// example, 40 of 100 shows "40 / 100 (40%)" and fills 40% of the bar width.
		if (TrainValueManager._instance.GetValue(TrainValueTag.GoodFeeling) < levlist[0].experience)
		{
			m_feel.transform.Find("BG/lever").GetComponent<UILabel>().text = "0";

			bgBcheduleW = m_feel.transform.Find("BG/bg_schedule").GetComponent<UISprite>().width;
			float scheduleRatio = TrainValueManager._instance.GetValue(TrainValueTag.GoodFeeling) / (float)levlist[0].experience;
			m_feel.transform.Find("BG/bg_schedule/schedule").GetComponent<UISprite>().width = (int)(bgBcheduleW * scheduleRatio);
			m_feel.transform.Find("BG/experience").GetComponent<UILabel>().text = TrainValueManager._instance.GetValue(TrainValueTag.GoodFeeling) + " / " + String.Format("{0}", levlist[0].experience)+" ("+ String.Format("{0}", (scheduleRatio*100).ToString("0")+"%") +")";
			now_level = levlist[0];
			return;
		}
		else if (levlist[levlist.Count - 1].experience <= TrainValueManager._instance.GetValue(TrainValueTag.GoodFeeling))
		{
			// At or above the last threshold, the bar is full and the text reads MAX.
			lever = levlist[levlist.Count - 1].level.ToString();
			m_feel.transform.Find("BG/experience").GetComponent<UILabel>().text = "MAX";
			m_feel.transform.Find("BG/bg_schedule/schedule").GetComponent<UISprite>().width = bgBcheduleW;
			m_feel.transform.Find("BG/lever").GetComponent<UILabel>().text = 50.ToString();
			now_level = levlist[levlist.Count - 1];
			return;
		}

		// Finds the first threshold above the current value. The first branch ensures i is at
		// least 1 here, so i-1 is valid. For example, with thresholds 100, 250 and 450 and a value
		// of 300, i is 2, progress is 50 of a span of 200, and the ratio is 0.25.
		for (int i = 0; i < levlist.Count; i++)
		{
			if (levlist[i].experience > TrainValueManager._instance.GetValue(TrainValueTag.GoodFeeling) )
			{
				bgBcheduleW = m_feel.transform.Find("BG/bg_schedule").GetComponent<UISprite>().width;
				lever = levlist[i-1].level.ToString();

                float levelSpan = levlist[i].experience - levlist[i-1].experience;
				float levelProgress = TrainValueManager._instance.GetValue(TrainValueTag.GoodFeeling) - (float)levlist[i-1].experience;
                var scheduleRatio = levelProgress / levelSpan;
				m_feel.transform.Find("BG/experience").GetComponent<UILabel>().text = levelProgress + " / " + String.Format("{0}", levelSpan)+" ("+ String.Format("{0}", (scheduleRatio*100).ToString("0")+"%") +")";

				// Limits the filled width to the background width when the ratio exceeds 1.
				if (bgBcheduleW * scheduleRatio <= bgBcheduleW)
				{
						
					m_feel.transform.Find("BG/bg_schedule/schedule").GetComponent<UISprite>().width = (int)(bgBcheduleW * scheduleRatio);
				}
				else
				{
					m_feel.transform.Find("BG/bg_schedule/schedule").GetComponent<UISprite>().width = bgBcheduleW;
				}
				now_level = levlist[i-1];
				break;  
			}
		}

		m_feel.transform.Find("BG/lever").GetComponent<UILabel>().text = lever;

		// The first time the level passes 2, the rating prefab is created under this object,
		// guarded by the IsClickAppRating key. The stored level is then updated without a level-up
		// prompt. Both branches are skipped while the super reward object is active.
		if (!PlayerPrefs.HasKey("IsClickAppRating") && int.Parse(lever) > 2 && !GoodSuperRandom._instance.m_SuperReward.activeInHierarchy)
		{
            PlayerPrefs.SetInt("IsClickAppRating", 1);
            GameObject appRatingRes = (GameObject)Resources.Load("ui/UIPrefab/AppRating");    
            GameObject appRating = Instantiate(appRatingRes);

            appRating.transform.SetParent(this.transform);
            appRating.transform.localPosition = Vector3.zero;
            appRating.transform.localScale = Vector3.one;
            appRating.transform.SetParent(this.transform);
            appRating.SetActive (true);

            PlayerPrefs.SetInt("Luna_Feel_Lever", int.Parse(lever));
        }
		else if(PlayerPrefs.GetInt("Luna_Feel_Lever") < int.Parse(lever) && !GoodSuperRandom._instance.m_SuperReward.activeInHierarchy)
		{
			// Otherwise, a level above the stored one is saved and announced by the upgrade
			// prompt.
			PlayerPrefs.SetInt("Luna_Feel_Lever", int.Parse(lever));
			UpgradePrompt();
		}
    }

	public void UpgradePrompt()
	{
		Debug.Log("升级");
		// The sound is delayed 0.2 s so it plays after the prompt is shown. now_level is the
		// level set by the last UpdateLevel call.
		StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f, delegate
		{
			sys._instance.play_sound("sound/Others/tapwindows");
		}));
		LevelUpgradePrompt._instance.ShowUpgradePrompt(now_level);
	}

    /// <summary>
    /// 设置亲密度面板的层级
    /// </summary>
    public void HightFeelGUI(int depth)
    {
        // Sets the feel panel's draw depth to the given value.
        m_feel.transform.Find("BG").GetComponent<UIPanel>().depth = depth;
    }

    public void LowerFeelGUI(int depth)
    {
        // Unlike HightFeelGUI, this also shows a pending level-up prompt. It uses the same
        // conditions as UpdateLevel, except that level 3 is skipped.
        m_feel.transform.Find("BG").GetComponent<UIPanel>().depth = depth;

		if (PlayerPrefs.GetInt("Luna_Feel_Lever") < int.Parse(lever) && !GoodSuperRandom._instance.m_SuperReward.activeInHierarchy && int.Parse(lever) != 3)
		{
			PlayerPrefs.SetInt("Luna_Feel_Lever", int.Parse(lever));
			UpgradePrompt();
		}
    }

    public int GetNowLevel()
    {
		// Returns 0 before lever has been set; otherwise it parses lever.
		if (lever == null || lever == string.Empty)
        {
            return 0;
        }
		return int.Parse(lever);
    }
	#endregion

	#region 提示界面
	public void ShowHelpGUI() 
	{ 
		m_gui.transform.Find("bt_help").gameObject.SetActive(true);
	}

	public void HideHelpGUI() 
	{
		m_gui.transform.Find("bt_help").gameObject.SetActive(false);
	}
	#endregion

	#region 信息中心
	void OnDestroy()
	{
		// Destroys the object, clears the singleton and unregisters the handler only while
		// _instance is set.
		if (_instance != null)
		{
			UnityEngine.Object.Destroy(this.gameObject);
			_instance = null;
			cmessage_center._instance.remove_handle(this);
		}	
	}

	//----message
	void IMessage.message(s_message message)
	{
		// Update_game_time is accepted but changes nothing.
		if (message.m_type == "Update_game_time") 
		{
		}
        else if (message.m_type == "light_state")
        {
            // light_state and bad_state reveal overlay buttons that hide themselves when clicked.
            m_gui.transform.Find("bt_closeLight").gameObject.SetActive(true);
        }
        else if (message.m_type == "bad_state")
        {
            m_gui.transform.Find("bt_covered").gameObject.SetActive(true);
        }
        else if (message.m_type == "Hide_MainGUi")
        { 
            // Hide_MainGUi and Show_Main_m_gui toggle the whole main panel, while Show_GrftUI and
            // Hide_GrftUI toggle only the gift button.
            m_gui.SetActive(false);
        }
		else if (message.m_type == "Show_GrftUI")
		{
			m_gui.transform.Find("bt_grft").gameObject.SetActive(true);
		}
		else if (message.m_type == "Hide_GrftUI")
		{
			m_gui.transform.Find("bt_grft").gameObject.SetActive(false);
		}
		else if (message.m_type == "Show_Main_m_gui")
        {
            m_gui.SetActive(true);
        }
    }

    void IMessage.net_message(s_net_message message)
    {}

    #endregion
	#endregion
}


/// <summary>
/// Routes the pose screen's button and file-menu clicks by object name. m_pose receives edit and
/// expression requests, and the first instance to wake is kept as _instance.
/// </summary>
public class PosePage : MonoBehaviour
{
	public PoseManager m_pose;
	public GameObject m_gui;

	private void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
	}

    #region --静态成员--
    public static PosePage _instance = null;
	#endregion


    void OnDestroy()
    {
        // Destroys the object and clears _instance only while it is set.
        if (_instance != null)
        {
            UnityEngine.Object.Destroy(this.gameObject);
            _instance = null;
        }
    }

    public void showPoseMode()
	{
		m_gui.SetActive(true);
	}

	private void click(GameObject obj)
	{
		if (obj.name == "bt_main")
		{
			// The main, begin and expression branches hide m_gui; folder, save, camera and share
			// pass m_gui to the page they open.
			m_gui.SetActive(false);
		}
		else if (obj.name == "bt_begin")
		{
            m_pose.openEditPanel();
			m_gui.SetActive(false);
		}
        else if (obj.name == "bt_expression")
        {
            m_pose.openExpressionPanel(0);
            m_gui.SetActive(false);
        }
        else if (obj.name == "bt_folder")
		{
			FileManager._instance.m_folder.openFileFolder(eFileType.POSE, m_gui);
		}
		else if (obj.name == "bt_save")
		{
            FileManager._instance.m_save.openPoseDialog(m_gui);
		}
		else if (obj.name == "bt_cam") {
			PhotoManager._instance.openPhotoCam(m_gui);
		}
		else if (obj.name == "bt_share")
		{
			ShareManager._instance.openSharePanel(eFileType.POSE, m_gui);
		}
		else if (obj.name == "bt_FBAD")
		{
			ShopManager._instance.Primaryclothing(this.gameObject);
		}
		else if (obj.name == "bt_Attention")
		{
			// Opens the URL held in game data with the system handler.
			Application.OpenURL(game_data._instance.m_AttentionURL);
		}
        // Sent after every click, including names that no branch matches.
        s_message mess = new s_message();
        mess.m_type = "Click_Any_Button";
        cmessage_center._instance.add_message(mess);
    }

	public void folderEvent(GameObject go)
	{
		// The same confirm dialog as the makeup menu, except that the left choice opens the pose
		// save dialog and the right choice calls init on the pose manager.
		if (go.name == "new")
		{
			EventDelegate leftEvent = new EventDelegate();
			leftEvent.target = save_file._instance;
			leftEvent.methodName = "openPoseDialog";
			leftEvent.parameters[0].value = m_gui;

			EventDelegate rightEvent = new EventDelegate();
			rightEvent.target = PoseManager._instance;
			rightEvent.methodName = "init";

			string title = game_data._instance.get_t_language("button_know04");
			string message = game_data._instance.get_t_language("prompt_list3");
			string left = game_data._instance.get_t_language("button_know02");
			string right = game_data._instance.get_t_language("button_know03");
			select_dialog_box._instance.openSelectDialogBox(title, message, left, right, leftEvent, rightEvent);

		}
		else if (go.name == "save")
		{
			FileManager._instance.m_save.openPoseDialog(m_gui);
		}
		else if (go.name == "list")
		{
			FileManager._instance.m_folder.openFileFolder(eFileType.POSE, m_gui);
		}
		else if (go.name == "import")
		{ 
			ShareManager._instance.openImportPanel(eFileType.POSE, m_gui);
		}
		else if (go.name == "share")
		{
			ShareManager._instance.openSharePanel(eFileType.POSE, m_gui);
		}
	}
}
