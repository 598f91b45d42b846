/*
 * Runs the speech box and the training dialog from message-center messages, and handles clicks on
 * the StartGame, share and hide buttons. It registers with cmessage_center in Start and
 * unregisters in OnDestroy. Speech text is typed out by a TypewriterEffect that is added to
 * m_Speak on first use. The PlayerPrefs key "NewTrainGameInitValue" holds the newbie-guide stage:
 * "New_BieGuide_Over" moves it from 2 to 3, and a later StartGame click moves it from 3 to 4. The
 * fields isStart and isUpgradePrompt decide which StartGame branch a click takes.
 */
using UnityEngine;
using System.Globalization;

public class PromptPage : MonoBehaviour , IMessage {

	[SerializeField] private Transform m_SpeakBox;
	[SerializeField] private Transform m_Speak;

	[SerializeField] private Transform speakGui;//模特训练说话窗口
	//训练说话时会有帮助的按钮
	[SerializeField] private Transform m_EventButton;
	[SerializeField] private Transform m_HideBoxButton;
	/// <summary>
	/// Set by the first StartGame click. Later clicks only close the dialog and show the main GUI.
	/// </summary>
	private bool isStart;
	/// <summary>
	/// Set by "Update_Upgrade_Prompt". It is checked only after isStart is true, because the first
	/// StartGame branch catches every click while isStart is false.
	/// </summary>
	private bool isUpgradePrompt;
	/// <summary>
	/// The pending coroutine that reveals StartGame after the girl's broadcast. It is kept so that
	/// a newer "show_learn_text" can stop it.
	/// </summary>
	private Coroutine m_reveal;
	private void Awake()
	{
	}
	void Start () {
		cmessage_center._instance.add_handle(this);
	
	}
	void OnDestroy()
	{
		cmessage_center._instance.remove_handle(this);
	}
	void click(GameObject obj)
	{
		// First click. If the stage key is missing, no UI changes, but isStart is still set. At
		// stage 3 the "kaichang2" director is played, the stage moves to 4, and the training timer
		// values are seeded.
		if (obj.name == "StartGame" && !isStart) {
            if (PlayerPrefs.HasKey("NewTrainGameInitValue"))
            {
                if (PlayerPrefs.GetInt("NewTrainGameInitValue") == 3)
                {

                    s_message m = new s_message();
                    m.m_type = "play_director";
                    m.m_string.Add("game");
                    m.m_string.Add("kaichang2");
                    cmessage_center._instance.add_message(m);
                    speakGui.gameObject.SetActive(false);

                    PlayerPrefs.SetInt("NewTrainGameInitValue", 4);

                    //初始化新手引导后训练的记时
                    PlayerPrefs.SetString("world_time", timer.now().ToString());
                    PlayerPrefs.SetInt("game_time", 25500);
                }
                else
                {
                    speakGui.gameObject.SetActive(false);
                    TrainMainPage._instance.m_gui.SetActive(true);
                }
            }
            
			isStart = true;
		}else if(obj.name == "StartGame" && isUpgradePrompt)
		{
			ManagerCtrl._instance.StartTimeUpdate();
			speakGui.gameObject.SetActive(false);
			isUpgradePrompt = false;
		}
		else if (obj.name == "StartGame" && isStart) 
		{
			speakGui.gameObject.SetActive(false);
			TrainMainPage._instance.m_gui.SetActive(true);
		}
		//分享
		else if (obj.name == "bt_share") {

			m_HideBoxButton.gameObject.SetActive (false);
			m_SpeakBox.gameObject.SetActive (false);
			ShopManager._instance.openShopGUI (TrainMainPage._instance.m_gui);
		} else if (obj.name == "hide_gui") {
			obj.SetActive (false);
			m_SpeakBox.gameObject.SetActive (false);
		}
	}
	#region IMessage implementation
	void IMessage.message (s_message message)
	{
		if (message.m_type == "Open_SpeakBox") {
			m_SpeakBox.gameObject.SetActive (true);
			m_SpeakBox.transform.localPosition = Vector3.zero;
		} else if (message.m_type == "Update_Speak_text") {
			m_EventButton.gameObject.SetActive (false);
			m_SpeakBox.gameObject.SetActive (true);
			m_SpeakBox.GetComponent<Animator>().SetTrigger("IsShow");
			TypewriterEffect typewriter =	m_Speak.GetComponent<TypewriterEffect> ();
			if (typewriter == null) {
				typewriter = m_Speak.gameObject.AddComponent<TypewriterEffect> ();
			}
			typewriter.enabled = false;
			// m_string[0] is a language key, and the optional m_string[1] is a sound played along
			// with the text.
			typewriter.mFullText = game_data._instance.get_t_language (message.m_string [0].ToString ());
			typewriter.charsPerSecond = 30;
			if (message.m_string.Count >= 2) {
				sys._instance.play_sound (message.m_string [1].ToString());
			}
			typewriter.enabled = true;
		} else if (message.m_type == "Update_Speak_Demand") {
			// Works like "Update_Speak_text", but also shows the event and hide buttons. The
			// optional m_string[1] is broadcast by girl01, and any entry in m_bools hides the
			// event button again.
			m_EventButton.gameObject.SetActive (true);
			m_SpeakBox.gameObject.SetActive (true);
			m_HideBoxButton.gameObject.SetActive (true);
			m_SpeakBox.GetComponent<Animator>().SetTrigger("IsShow");
			TypewriterEffect typewriter = m_Speak.GetComponent<TypewriterEffect> ();
			if (typewriter == null) {
				typewriter = m_Speak.gameObject.AddComponent<TypewriterEffect> ();
			}
			typewriter.enabled = false;
			typewriter.mFullText = game_data._instance.get_t_language (message.m_string [0].ToString ());
			typewriter.charsPerSecond = 30;
			if (message.m_string.Count >= 2) {
				director._instance.get_unit ("girl01").GetComponent<face> ().girlBroadcast(message.m_string[1].ToString());
			}

			if (message.m_bools.Count >= 1) {
				m_EventButton.gameObject.SetActive (false);
			}
			typewriter.enabled = true;
		} else if (message.m_type == "Update_Speak_Position") {
			// Reads "x,y,z" with the invariant culture, so '.' is the decimal mark on every
			// locale. For example, "0,120.5,0" gives (0, 120.5, 0). Fewer than three parts are
			// ignored, and a non-numeric part throws.
			string[] s = ((string)message.m_string [0]).Split (',');
			if (s.Length >= 3) {
				Vector3 _pos ;
				_pos = new Vector3 ();
				_pos.x = float.Parse (s [0], CultureInfo.InvariantCulture);
				_pos.y = float.Parse (s [1], CultureInfo.InvariantCulture);
				_pos.z = float.Parse (s [2], CultureInfo.InvariantCulture);
				m_SpeakBox.localPosition = _pos;
			}
		} else if (message.m_type == "Update_SpeakBox_Image") {
			// The texture is loaded from Resources under ui/texture/. If none is found, the
			// current mascot texture stays.
			Texture sp = Resources.Load("ui/texture/" +message.m_string [0].ToString()) as Texture;
			if (sp != null) {
				m_SpeakBox.Find ("Mascot").GetComponent<UITexture> ().mainTexture = sp;
			}
			
		} else if (message.m_type == "Hide_SpeakBox") {
			m_SpeakBox.gameObject.SetActive (false);
		} else if (message.m_type == "show_learn_text") {
			// && binds tighter than ||. So this runs when the speak dialog is active, or when
			// isHideOrShow is true and either the main GUI is active or no GUI is open.
			if ((TrainMainPage._instance.m_gui.activeInHierarchy || TrainMainPage._instance.m_OpenGui == null) 
				&& TrainMainPage._instance.isHideOrShow ||speakGui.gameObject.activeInHierarchy)
			{
				if (m_reveal != null) {
					StopCoroutine (m_reveal);
				}
				// girlBroadcast returns a delay; StartGame is shown 2 s after it ends.
				// A pending reveal from an earlier call is stopped; a pending time start is not.
				m_reveal = StartCoroutine (ManagerCtrl._instance.DelayFunc (director._instance.get_unit ("girl01").GetComponent<face> ().girlBroadcast (message.m_string [2].ToString ()) + 2, () => {
			            speakGui.transform.Find ("StartGame").gameObject.SetActive (true);
				}));
			

				// When m_string[4] is "1", the dialog opens with m_string[1] as its text.
				// StartGame stays hidden until the reveal coroutine runs, and the main GUI is
				// hidden meanwhile. int.Parse throws on a non-numeric value.
				if (message.m_string.Count > 4 && int.Parse (message.m_string [4].ToString ()) ==1) {
		
					speakGui.gameObject.SetActive (true);
		
					speakGui.transform.Find ("StartGame").gameObject.SetActive (false);
					speakGui.transform.Find ("text").GetComponent<UILabel> ().text = game_data._instance.get_t_language (message.m_string [1].ToString ());

					TrainMainPage._instance.m_gui.SetActive (false);
				} 
			}

		}else if(message.m_type =="New_BieGuide_Over")
		{
            //设置新手引导结束后的显示
            if (!PlayerPrefs.HasKey("NewTrainGameInitValue"))
            {
                // With no stage key yet, the player's new-game values are set up. Stage 2 advances
                // to 3, which the next StartGame click reads.
                game_player._instance.NewGameInitValue();
            }
            else if (PlayerPrefs.GetInt("NewTrainGameInitValue") == 2)
            {
                PlayerPrefs.SetInt("NewTrainGameInitValue" , 3);
            }
            
		}else if(message.m_type== "Show_MainGUI")
		{
			//新手引导后训练需要等待
			StartCoroutine(ManagerCtrl._instance.DelayFunc(1, () => {
				// The same StartTimeUpdate is also called by the StartGame click that follows an
				// upgrade prompt.
				ManagerCtrl._instance.StartTimeUpdate();
			}));
		}else if(message.m_type=="Update_Upgrade_Prompt")
		{
			// Read by the next StartGame click once isStart is true.
			isUpgradePrompt = true;
		}
	}

	/// <summary>
	/// Network messages are not handled here.
	/// </summary>
	void IMessage.net_message (s_net_message message)
	{
		
	}
	#endregion
}
