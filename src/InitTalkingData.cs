/*
 * Starts a TalkingData analytics session named after the build's distribution channel and
 * registers the device id as the account. It also reports diamond rewards through AddDia, uploads
 * the player's level when the app is paused, and ends the session when the object is destroyed.
 */
using UnityEngine;

public class InitTalkingData : MonoBehaviour {

	public static TDGAAccount account;

    public static InitTalkingData _instance;
    public static string orderId;

    public string chnnel = "Taptap";

    /// <summary>
    /// Only the first instance is stored. Passing the parent transform to DontDestroyOnLoad keeps
    /// the parent's whole hierarchy alive across scene loads.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject.transform.parent);
        }
    }

	void Start () {
        if (game_data._instance.m_distribution_channel==e_distribution_channel.channel_android_universal)
        {
            chnnel = "Taptap";
            TalkingDataGA.OnStart(
                "YOUR_TALKINGDATA_APP_ID_UNIVERSAL",
                chnnel);
        }
        else if (game_data._instance.m_distribution_channel == e_distribution_channel.channel_ios)
        {
            // The iOS branch only sets the channel name; OnStart is not called here.
            chnnel = "IOSChinese";
        }
        else if (game_data._instance.m_distribution_channel == e_distribution_channel.channel_android_google)
        {
            chnnel = "GooglePlay";
            TalkingDataGA.OnStart(
                "YOUR_TALKINGDATA_APP_ID_GOOGLE",
                chnnel);
        }
        else{
            chnnel = "GooglePlay";
            TalkingDataGA.OnStart(
                "YOUR_TALKINGDATA_APP_ID_GOOGLE",
                chnnel);
        }

		// The account is keyed by the device id, so every install is its own account.
		// OnApplicationPause relies on this field having been set.
		account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
	}
	
	void OnDestroy() {
		TalkingDataGA.OnEnd();
	}

    public void AddDia(int dia)
    {
        // Today's time from timer.last_time_today, as a string, is sent as the reward's reason
        // text.
        TDGAVirtualCurrency.OnReward(dia, timer.last_time_today().ToString());
    }

	void OnApplicationPause(bool pause)
	{
		// Data is sent only when the app goes to the background, not when it resumes.
		if (pause) {
			account.SetGameServer("Google");
			account.SetLevel(TrainMainPage._instance.GetNowLevel());
			Debug.Log("等级上传");
		}
	}
}
