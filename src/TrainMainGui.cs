/*
 * Keeps the companion controls in step with the training GUI's visibility. Enabling it moves the
 * random-reward GUI, refreshes the diamond count, swaps the hide and show buttons, and shows the
 * daily gift button only while no "IsThereTodayGift" key exists. Disabling it moves the reward GUI
 * back and hides the hide button.
 */
using UnityEngine;

public class TrainMainGui : MonoBehaviour {

	public GameObject m_hideButton;
	public GameObject m_ShowButton;
	void OnDisable(){
		RandomRewardManager._instance.SetRandomGuiPostran (false);
		if (m_hideButton != null) {
			m_hideButton.SetActive (false);
		}
	}

	void OnEnable(){

		RandomRewardManager._instance.SetRandomGuiPostran (true);
		TrainMainPage._instance.UpdateDia ();

		if (m_hideButton != null) {
			m_hideButton.SetActive (true);
		}
		if (m_ShowButton != null) {
			m_ShowButton.SetActive (false);
		}
		//连签礼包
		if (!PlayerPrefs.HasKey ("IsThereTodayGift")) {
			TrainMainPage._instance.m_gui.transform.Find ("bt_grft").gameObject.SetActive (true);
		} else {
			TrainMainPage._instance.m_gui.transform.Find ("bt_grft").gameObject.SetActive (false);
		}
	}
}
