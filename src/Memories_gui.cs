/*
 * Builds the memories list. Each memory row is shown as unlocked or locked by comparing its
 * required value with the current GoodFeeling value. Unlocked rows carry their scene script in the
 * name of their "Click" child. Selecting such a child splits that name, posts a play_director
 * message and closes the holding pages. Rows are created on enable and removed on disable.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Memory row; m_goodFeel holds the affection needed as an integer string and m_playScript the scene
/// script.
/// </summary>
public class s_t_memory
{
    public int m_id;
    public string m_index;
    public string m_goodFeel;
    public string m_icon;
    public string m_slogan;
    public string m_UnlockExplan;
    public string m_lockExplan;
    public string m_playScript;
}

public class Memories_gui : MonoBehaviour {

	public GameObject unlockGUI;
	public GameObject lockGUI;
	private List<Vector3> m_pos = new List<Vector3>();

    void OnEnable()
    {
        show_type();
    }

    void OnDisable()
    {
        GameObject root = transform.Find("root/items_view").gameObject;
        sys._instance.remove_child(root);
    }

    /// <summary>
    /// 产生显示回忆
    /// </summary>
    private void show_type()
    {
        GameObject root = transform.Find("root/items_view").gameObject;
		if (root.GetComponent <SpringPanel> () != null) {
			root.GetComponent<SpringPanel> ().enabled = false;
		}
        sys._instance.remove_child(root);
		int temp_i = 0;
		List<int> memoryList=game_data._instance.get_memoryLenght ();
		for (int i = 0; i < memoryList.Count; i++) {
			int temp_id = memoryList [i];
			s_t_memory temp_memory = game_data._instance.get_t_memory (temp_id);
			// int.Parse throws if the stored text is not an integer.
			int needFeel = int.Parse (temp_memory.m_goodFeel);
            GameObject temp_Memory;
            // A memory unlocks when its requirement is at most the current value: 50 needed with
            // 50 held unlocks.
            if (needFeel <= TrainValueManager._instance.GetValue (TrainValueTag.GoodFeeling)) 
            {
                temp_Memory = Instantiate (unlockGUI);
                temp_Memory.transform.Find("Explanation").GetComponent<UILabel>().text= game_data._instance.get_t_language(temp_memory.m_UnlockExplan);
                // The icon field is used directly as a Resources path.
                temp_Memory.transform.Find("Icon").GetComponent<UITexture>().mainTexture = Resources.Load<Texture>(temp_memory.m_icon);
				// The script text becomes the child's name, which select later splits.
				temp_Memory.transform.Find ("Click").name = temp_memory.m_playScript.ToString();
			} else 
            {
                temp_Memory = Instantiate (lockGUI);
				// Locked rows are named "lock", which OnClick treats as a no-op.
				temp_Memory.transform.Find ("Click").name = "lock";
				temp_Memory.transform.Find ("Explanation").GetComponent<UILabel> ().text =game_data._instance.get_t_language ( temp_memory.m_lockExplan);
			}
			temp_Memory.transform.Find ("Index").GetComponent<UILabel> ().text = temp_memory.m_index;
            temp_Memory.transform.Find ("Slogen").GetComponent<UILabel> ().text = game_data._instance.get_t_language(temp_memory.m_slogan);

            temp_Memory.transform.name = temp_memory.m_id.ToString ();
            temp_Memory.transform.parent = root.transform;
            float wid = sys._instance.m_phoneViewWid;
            // Screens 480 wide or less use scale 0.8 and a 250 step from y -60. Wider screens use
            // scale 0.9 and a 260 step from -50, so the third row sits at -560 or -570.
            if (wid / 960f <= 0.5f)
            {
                temp_Memory.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                temp_Memory.transform.localPosition = new Vector3(0, -60 - i * 250, 0);
            }
            else
            {
                temp_Memory.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                temp_Memory.transform.localPosition = new Vector3(0, -50 - i * 260, 0);
            }
            temp_Memory.transform.localEulerAngles = new Vector3 (0, 0, 0);
			temp_Memory.SetActive (true);

            // temp_i matches i here, so row n starts after n × 0.1 s.
            sys._instance.add_pos_anim(temp_Memory, 0.6f, new Vector3(0, 100, 0), temp_i * 0.1f);
            sys._instance.add_alpha_anim(temp_Memory, 0.6f, 0.0f, 1.0f, temp_i * 0.1f);
			temp_i++;
		}

        StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f, delegate () { sys._instance.play_sound("sound/Others/Page Jump-1"); }));
            Resources.UnloadUnusedAssets();
    }

    void OnClick(GameObject obj)
    {
        // Locked entries do nothing; others are only logged.
        if (obj.name == "lock")
        {

        }else
        {
            Debug.Log("播放动作脚本  ： " + obj.name);
        }
    }

    /// <summary>
    /// Unlike OnClick, this starts the script: it stops time updates, posts the first two comma
    /// parts as a play_director message and closes all holding pages.
    /// </summary>
    void select(GameObject obj)
    {
        ManagerCtrl._instance.StopTimeUpdate();
        Debug.Log("播放动作脚本  ： " + obj.name);
        // The name must contain a comma; with fewer than two parts, reading directors[1] throws.
        string[] directors = obj.name.Split(new char[] { ',' });
        s_message temp_message = new s_message();
        temp_message.m_type = "play_director";
        temp_message.m_string.Add(directors[0]);
        temp_message.m_string.Add(directors[1]);
        cmessage_center._instance.add_message(temp_message);

        HoldingPageManager._instance.CloseAllGui();

    }
}
