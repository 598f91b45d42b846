/*
 * A reward bubble that fills over time with good-feeling points or diamonds. Init resets it,
 * clamps the starting count and starts two InvokeRepeating timers. AddRandomNum raises the count
 * and the water level, and UpdateAnimation cycles six water sprites. When the count reaches its
 * cap, the grandparent RandomReward_gui is told once. A click in select pays out, spawns effect
 * copies and, 3.4 s later, hands the object back through PushInstance. An unclaimed count is added
 * to PlayerPrefs totals on destroy.
 */
using UnityEngine;
using System.Collections;
public enum RewardTag
{
	good = 0,
	dia = 1,
}

public class RandomReward : MonoBehaviour {

	public GameObject m_BG;
	public GameObject m_Addgood;
	public GameObject m_Adddia;
	public GameObject m_Adsdia;

	public GameObject m_good;
	public GameObject m_dia;

	/// <summary>
	/// The diamond cap. Good feeling has a fixed cap of 600.
	/// </summary>
	public int m_diaMaxNum = 60;

	/// <summary>
	/// The current count. It is zeroed on payout so OnDestroy doesn't bank it a second time.
	/// </summary>
	public int num;

	public UISprite m_warte;

	public Transform m_aura;

	public void Init(int index, RewardTag tag, int num = 1)
	{
		transform.localScale = Vector3.one;
		
		m_BG.SetActive(true);
		m_dia.SetActive (false);
		m_good.SetActive (false);
		m_Adsdia.SetActive (false);
		
		isNumOverflow = false;

		// Cancelling the old timers stops a reused bubble from ticking twice.
		CancelInvoke("AddRandomNum");
		CancelInvoke("UpdateAnimation");

		this.num = num;
		if (tag == RewardTag.dia) {
			for (int i = 0; i < 6; i++)
				SpList [i] = "ty_blueyt" + (i+1);
			
			m_aura.gameObject.SetActive (false);   
			
			// For example, 80 with a cap of 60 becomes 60 and lights the aura, and 0 or a negative
			// count becomes 1.
			if (this.num >= m_diaMaxNum) {
				this.num = m_diaMaxNum;
				m_aura.gameObject.SetActive (true);   
			}
			
			else if (this.num <= 0)
				this.num = 1;
			
			m_Addgood.gameObject.SetActive (false);
			m_Adddia.gameObject.SetActive (true);
			m_Adddia.GetComponentInChildren<UILabel> ().text = this.num.ToString ();
			
			// Diamonds gain one every 15 s, starting 15 s from now.
			InvokeRepeating ("AddRandomNum", 15, 15);
			
			Vector3 warterPos = m_warte.transform.localPosition;
			// The water level rises 90 units from -90 at empty to 0 at full; e.g. 30 of 60 gives
			// -45. The clamped count is used, so the level stays between the two.
			warterPos.y = this.num / (float)m_diaMaxNum * 90 - 90;
			m_warte.transform.localPosition = warterPos;
		} else {
			for (int i = 0; i < 6; i++)
				SpList [i] = "ty_pinkyt" + (i+1);
			
			m_aura.gameObject.SetActive (false);
			
			if (this.num >= 600) {
				this.num = 600;
				m_aura.gameObject.SetActive (true); 
			}              
			
			else if (this.num <= 0)
				this.num = 1;
			
			m_Addgood.gameObject.SetActive (true);
			m_Adddia.gameObject.SetActive (false);
			m_Addgood.GetComponentInChildren<UILabel> ().text = this.num.ToString ();
			
			// Good feeling gains at most one every 2 s. Filling from 1 to 600 takes about 20
			// minutes while IsGameNormalRuntime holds.
			InvokeRepeating ("AddRandomNum", 2, 2);
			
			Vector3 warterPos = m_warte.transform.localPosition;
			// Uses the same water formula with a cap of 600. For example, 300 gives -45.
			warterPos.y = this.num / 600f * 90 - 90;
			m_warte.transform.localPosition = warterPos;
		}
		
		InvokeRepeating ("UpdateAnimation", 0.2f, 0.2f);
	}



	public void InitAdsReward(){
		m_Addgood.gameObject.SetActive (false);
		m_Adddia.gameObject.SetActive (false);
		m_Adsdia.gameObject.SetActive (true);
	}
	
	void ThisOnDestroy(){
		Destroy(gameObject);
	}

	void OnDestroy() {
			// Adds the unclaimed count to the running total for whichever counter is visible. An
			// ads bubble shows neither, so it banks nothing.
			if (m_Addgood.activeSelf) {
				PlayerPrefs.SetInt ("GameRewardGood", num += PlayerPrefs.GetInt ("GameRewardGood"));
			} else if (m_Adddia.activeSelf) {
				PlayerPrefs.SetInt ("GameRewardDia", num += PlayerPrefs.GetInt ("GameRewardDia"));
			}
			PlayerPrefs.Save ();
	}

	void OnApplicationPause(bool pause) {
		// Once the newbie stage is above 0, pausing the app destroys the bubble, which banks its
		// count through OnDestroy.
		if (pause && PlayerPrefs.GetInt("NewTrainGameInitValue") > 0) {
			ThisOnDestroy ();
		}
	}

	/// <summary>
	/// Makes sure the cap is reported only once per Init.
	/// </summary>
	bool isNumOverflow = false;
	void AddRandomNum()
	{
		// Good feeling grows only while IsGameNormalRuntime is true, but diamonds grow regardless.
		if (m_Addgood.activeSelf && ManagerCtrl.IsGameNormalRuntime) {   //好感度
			
			num += 1;
			
			Vector3 warterPos = m_warte.transform.localPosition;
			warterPos.y = num / 600f * 90 - 90;
			m_warte.transform.localPosition = warterPos;
			
			if (num >= 600) {
				num = 600;
				CancelInvoke ("AddRandomNum");
				if (!isNumOverflow) {
					isNumOverflow = true;
					// The bubble must sit two levels below an object that has RandomReward_gui.
					transform.parent.parent.GetComponent<RandomReward_gui> ().AddGameReward ();
				}
				
				m_aura.gameObject.SetActive (true);   
			}
			m_Addgood.GetComponentInChildren<UILabel> ().text = num.ToString ();
		} else if (m_Adddia.activeSelf) {
			num += 1;
			
			Vector3 warterPos = m_warte.transform.localPosition;
			warterPos.y = num / (float)m_diaMaxNum * 90f - 90;
			m_warte.transform.localPosition = warterPos;
			
			if (num >= m_diaMaxNum) {
				num = m_diaMaxNum;
				CancelInvoke ("AddRandomNum");
				if (!isNumOverflow) {
					isNumOverflow = true;
					transform.parent.parent.GetComponent<RandomReward_gui> ().AddGameReward (true);
				}
				m_aura.gameObject.SetActive (true);   
			}
			
			m_Adddia.GetComponentInChildren<UILabel> ().text = num.ToString ();
		}
		
		
	}
	
	void select(GameObject obj)
	{
		if(obj.gameObject.name == "AddGood")
		{
			m_BG.SetActive(false);
			// The good-feeling amount also sets the number of effect copies: 350 gives 3 copies,
			// and anything under 100 gives 1.
			InstantiateReward(num/100,m_good);
			TrainValueManager._instance.AddValue(num,TrainValueTag.GoodFeeling,1);
			num = 0;
			StartCoroutine(ManagerCtrl._instance.DelayFunc(3f, () => {
				TrainMainPage._instance.UpdateLevel();
			}));
			StartCoroutine(loseLoadingPopup(false));
		}else if(obj.gameObject.name == "AddDia")
		{
			m_BG.SetActive(false);
			// One effect copy per 10 diamonds. For example, 45 gives 4.
			InstantiateReward(num/10,m_dia);

            if (InitTalkingData._instance)
            {
                InitTalkingData._instance.AddDia(num);
            }
			game_player._instance.add_dia(num);
            num = 0;
			StartCoroutine(loseLoadingPopup(true));
		}else if (obj.gameObject.name == "AddDiaNewbie") {
			num = m_diaMaxNum;
			m_dia.SetActive (true);
			game_player._instance.add_dia (num);
			m_dia.transform.Find ("1/Label").GetComponent<UILabel> ().text = "+" + num;
			
			m_BG.SetActive(false);

			s_message m = new s_message();
			m.m_type="Click_NewbieGuide_Button";
			m.m_string.Add("0.8");

			cmessage_center._instance.add_message(m);
			// Only this component is destroyed, not the GameObject. num is zeroed at once, so
			// OnDestroy banks nothing.
			Destroy(this,0.6f);
            num = 0;
		}

		//关闭说话窗口
		s_message message = new s_message ();
		message.m_type = "Hide_SpeakBox";
		cmessage_center._instance.add_message (message);
	}

	/// <summary>
	/// Stops growth at once and waits 3.4 s, which is before the 3.7 s effects end. It then hands
	/// the object back and reports diamonds with AddGameReward(true) or good feeling with
	/// AddGoodReward.
	/// </summary>
	IEnumerator loseLoadingPopup(bool isdia)
	{
		CancelInvoke("AddRandomNum");
		yield return new WaitForSeconds(3.4f);
		num = 0;
		transform.parent.parent.GetComponent<RandomReward_gui>().PushInstance(gameObject);
        if (isdia)
        {
            transform.parent.parent.GetComponent<RandomReward_gui>().AddGameReward(isdia);
        }
        else
        {
            transform.parent.parent.GetComponent<RandomReward_gui>().AddGoodReward();
        }
	}
	
	/// <summary>
	/// Init fills this with six sprite names for the current currency.
	/// </summary>
	string[] SpList=new string[6];
	/// <summary>
	/// Advances one frame every 0.2 s, so a full loop of six takes 1.2 s.
	/// </summary>
	public void UpdateAnimation()
	{
		m_warte.spriteName = SpList[index];
		index++;
		if(index >= 6)
			index =0;
	}

	int index;
	
	/// <summary>
	/// Copies are parented to the bubble and each is destroyed after 3.7 s. A count of 0 or less
	/// still makes one copy.
	/// </summary>
	void InstantiateReward(int num,GameObject obj){
		if(num<=0)
			num=1;
		
		for(int i=0 ; i<num ; i++){
			GameObject go = Instantiate(obj);
			go.transform.SetParent(transform);
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.transform.localEulerAngles = Vector3.zero;
			go.SetActive(true);
			Destroy(go,3.7f);
		}
	}
}
