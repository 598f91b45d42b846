/*
 * Each time the panel is enabled, it rebuilds a grid of compose items the player has collected.
 * Start sizes the clip panel to the phone width. show_type clears the root, lays out the grid
 * through init and works out slot positions row by row. It then creates one pack_res for each
 * entry with a positive behavior count that isn't tag 200. Finally it shows an empty-state object
 * if nothing was placed, and sets a progress bar and percentage of placed entries over all
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;
public class Showroom_gui : MonoBehaviour {
	public GameObject m_pack_res;
	public GameObject m_lock_res;

	public GameObject m_root;
	public GameObject m_drag_view;
	public string m_callName;
	/// <summary>
	/// The number of columns, worked out by init.
	/// </summary>
	int m_HmaxCount;

	List<Vector3> m_pos = new List<Vector3>(); 
	public float m_offsetX = 143;

	public GameObject m_schedule;
	public GameObject m_scheduleNum;
    public GameObject m_nullObj;
	void Start () 
	{
		float offset = sys._instance.m_phoneViewWid;

		float height = 834.24f;


		// The panel is 834.24 tall and centred half its height down, minus 30 more.
		m_root.GetComponent<UIPanel>().SetRect(0,-height*0.5f-30,offset-20,height);

	}
    void OnEnable()
    {
        m_nullObj.SetActive(false);
        show_type(30);
    }

	void init()
	{
		float offset = sys._instance.m_phoneViewWid;
		float full = 960;
		// A ratio of 0.5 or less means the view is at most 480 wide.
		if (offset/full<=0.5f)
		{
			m_root.transform.localPosition = new Vector3(-((offset-20)/2),0,0);
			m_root.GetComponent<UIPanel>().clipOffset = new Vector2((offset-20)* 0.5f, 0);
		}
		else{
			m_root.transform.localPosition = new Vector3(-(offset/2)+22,0,0);
			m_root.GetComponent<UIPanel>().clipOffset = new Vector2((offset-20)* 0.5f, 0);
		}
		m_drag_view.transform.localPosition = new Vector3(-((offset-20)/2),m_root.transform.localPosition.y,0);
		int wid = (int)(offset-20);
		int hei = 835;
		m_drag_view.GetComponent<UISprite>().width = wid;
		m_drag_view.GetComponent<UISprite>().height = hei;
		m_drag_view.GetComponent<BoxCollider>().size = new Vector2(wid,hei);
		m_drag_view.GetComponent<BoxCollider>().center = new Vector2(wid/2,-hei/2);

		m_HmaxCount = (int)((offset-20) / 145);
		// For example, a width of 980 leaves 960 usable. 960/145 gives 6 columns, and the spacing
		// is 145 + (960 - 6*143)/6 = 145 + 17 = 162.
		m_offsetX = 145 + (int)((offset-20) - m_HmaxCount * 143) / m_HmaxCount;
	}

	void show_type(int type)
	{
		ShopManager._instance.setStartType (type);

		if( m_root.GetComponent<SpringPanel>() != null )
			m_root.GetComponent<SpringPanel>().enabled = false;


		sys._instance.remove_child(m_root);
		init();

		int i = 0;
		List<int> composes = game_data._instance.get_composeLenght();
		m_pos.Clear();
		float max = composes.Count;
		int maxHei = 0;

		int k = 0;
		// Whole rows are filled, so there can be up to a row more positions than entries. For
		// example, 10 entries in 6 columns give 12 positions, in rows at y -30 and -244.
		while(k<composes.Count)
		{
			for(int t=0;t<m_HmaxCount;t++)
			{
				m_pos.Add(new Vector3(m_offsetX*t,-214*maxHei-30,0));
				k++;
			}

			maxHei++;
		}
		for(int ii=0;ii<composes.Count;ii++)
		{
			int id =composes[ii];
			s_t_compose _compose = game_data._instance.get_t_compose(id);
			int tar = game_player._instance.get_Behavior_num(id.ToString());

			// Skipped entries don't use a slot, so the shown items pack together with no gaps.
			if (tar <= 0 || _compose.tag == 200)
			{
				continue;
			}

			GameObject packRes = Instantiate(m_pack_res);
			packRes.transform.name = _compose.id.ToString();

			packRes.transform.parent = m_root.transform;

			packRes.transform.localPosition = m_pos[i];

			packRes.transform.localScale = new Vector3(1,1,1);
			packRes.transform.localEulerAngles = new Vector3(0,0,0);
			packRes.SetActive(true);
			packRes.GetComponent<pack_res>().InitCompose(_compose,i);
			i++;


			// Only items in the first five rows fade and slide in, each delayed 0.1 s more than
			// the one before.
			int chang_grid = (i - 1) / m_HmaxCount;
			if(chang_grid < 5)
			{
				packRes.GetComponent<UISprite>().alpha = 0;
				sys._instance.add_pos_anim(packRes,0.6f,new Vector3(0,100,0),i*0.1f);
				sys._instance.add_alpha_anim(packRes,0.6f,0,1,i*0.1f);
			}
		}

		if(i<=0)
		{
			m_nullObj.SetActive(true);
		}

		// Progress is shown items over all entries. For example, 15 of 60 gives a quarter of the
		// width and "25%".
		m_schedule.GetComponent<UISprite>().width = (int)(m_schedule.transform.parent.GetComponent<UISprite>().width * (i/max));
		m_scheduleNum.GetComponent<UILabel>().text = Mathf.RoundToInt((i/max) * 100)+"%";

        StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f,()=> sys._instance.play_sound("sound/Others/Page Jump-1")));

        // Runs after the old children are removed and the new ones built.
        Resources.UnloadUnusedAssets();
	}
}
