/*
 * Builds the gift grid for an item type. Owned items come first, built from m_pack_res, and
 * unowned ones follow, built from m_lock_res. Both share one run of row slots, so locked tiles sit
 * right after the owned ones. A progress bar and a percentage show the owned share of the list,
 * and the grid is rebuilt from scratch on every enable with type 30.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gift_gui : MonoBehaviour
{
    public GameObject m_pack_res;
    public GameObject m_lock_res;
	public GameObject m_root;
	public GameObject m_drag_view;
	public string m_callName;


	private int m_HmaxCount;
	public GameObject m_schedule;
	public GameObject m_scheduleNum;
	private List<Vector3> m_pos = new List<Vector3>();
	public float m_offsetX=143;

    void Start()
    {
            float wid = sys._instance.m_phoneViewWid;
			
        	float hight = 834.24f;
            // The panel is 834.24 high and 20 narrower than the view, and sits 30 lower than half
            // its height.
            m_root.GetComponent<UIPanel>().SetRect(0, hight*-0.5f-30, wid - 20, hight);
    }

    void OnEnable()
    {
       show_type(30);
    }
	void init()
	{
		float wid =sys._instance.m_phoneViewWid;
		// The wide branch places the root 22 in from the left edge of the view.
		if(wid/960f<=0.5f)
		{   
			m_root.transform.localPosition= new Vector3(-((wid-20)/2),0,0);
			m_root.GetComponent<UIPanel>().clipOffset=new Vector2((wid-20)*0.5f,0);
		}else
		{    
			m_root.transform.localPosition= new Vector3(-(wid/2)+22,0,0);
			m_root.GetComponent<UIPanel>().clipOffset=new Vector2((wid-20)*0.5f,0);
		}
		m_drag_view.transform.localPosition= new Vector3(-((wid-20)/2),m_root.transform.localPosition.y,0);

		int drag_wdi= (int)(wid-20);
		int drag_hight =50*16+35;
		m_drag_view.GetComponent<UISprite>().width=drag_wdi;
		m_drag_view.GetComponent<UISprite>().height=drag_hight;
		m_drag_view.GetComponent<BoxCollider>().size=drag_wdi*Vector2.right+drag_hight*Vector2.up;
		m_drag_view.GetComponent<BoxCollider>().center=drag_wdi/2*Vector2.right+drag_hight/-2*Vector2.up;

		// Width 620 gives 620/145 = 4 columns, spaced 145 + 48/4 = 157 apart.
		m_HmaxCount=drag_wdi/145;
		m_offsetX=145+(drag_wdi-m_HmaxCount*143)/m_HmaxCount;
	}

    void show_type(int type)
    {
		if (m_root.GetComponent<SpringPanel>() != null)
		{
			m_root.GetComponent<SpringPanel>().enabled=false;
		}
        sys._instance.remove_child(m_root);
		init ();
		int temp_i = 0;
		List<int> gift_list;
        // Type -1 shows only two fixed item ids instead of a table list.
        if(type==-1)
        {
            gift_list = new List<int>() ;
            gift_list.Add(90001);
            gift_list.Add(90002);
        }else
        {
            gift_list = game_data._instance.get_itemList(type);
        }
		m_pos.Clear();
	// Held as a float so the ratios below divide without integer truncation.
	float length=gift_list.Count;
	int temp_row = 0;
	for (int j = 0; j < gift_list.Count;) {
		for (int k = 0; k < m_HmaxCount; k++) {
				// Rows are 214 apart here, and each row is padded to m_HmaxCount slots.
				m_pos.Add (new Vector3 (m_offsetX * k, -214 * temp_row-30, 0));
				j++;
		}
		temp_row++;
	}
	for (int i = 0; i < gift_list.Count; i++)
        {
            int temp_type = gift_list[i];
            s_t_item temp_value = game_data._instance.get_t_item(temp_type);
            int gift_num = game_player._instance.get_item_num(temp_type.ToString());
            if (gift_num > 0)
            {
                GameObject unit = Instantiate(m_pack_res);
                unit.transform.name = temp_value.id.ToString();
                unit.transform.parent = m_root.transform;
                unit.transform.localPosition = m_pos[temp_i];
                unit.transform.localScale = new Vector3(1f, 1f, 1f);
                unit.transform.localEulerAngles = new Vector3(0, 0, 0);
                unit.SetActive(true);
                unit.GetComponent<pack_res>().initGift(temp_value, temp_i, false);
               

                temp_i++;
                // Counted after the increment, so with 4 columns units 0 to 18 animate (temp_i 1
                // to 19 gives rows below 5), and the first delay is 0.1 s.
                int temp_addY = temp_i / m_HmaxCount;

                if (temp_addY < 5)
                {
                    // Starts transparent so the tile stays hidden until its delayed fade begins.
                    unit.GetComponent<UISprite>().alpha = 0.0f;
                    sys._instance.add_pos_anim(unit, 0.6f, new Vector3(0, 100, 0), temp_i * 0.1f);
                    sys._instance.add_alpha_anim(unit, 0.6f, 0.0f, 1.0f, temp_i * 0.1f);
                }
            }
        }
		// Computed between the two passes, so it counts owned items only: 3 owned of 12 gives 25%.
		m_schedule.GetComponent<UISprite>().width=  (int)(m_schedule.transform.parent.GetComponent<UISprite>().width*(temp_i/length));
		m_scheduleNum.GetComponent<UILabel>().text =  Mathf.RoundToInt(temp_i/length*100)+"%";
		StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f,delegate(){sys._instance.play_sound ("sound/Others/Page Jump-1");}));

        // The second pass places unowned items, continuing temp_i from where the owned pass
        // stopped.
        for (int i = 0; i < gift_list.Count; i++)
        {
            int temp_type = gift_list[i];
            s_t_item temp_value = game_data._instance.get_t_item(temp_type);
            int gift_num = game_player._instance.get_item_num(temp_type.ToString());
            if (gift_num <=0)
            {
                GameObject unit2 = Instantiate(m_lock_res);
                unit2.transform.name = temp_value.id.ToString();
                unit2.transform.parent = m_root.transform;
                unit2.transform.localPosition = m_pos[temp_i];
                unit2.transform.localScale = new Vector3(1f, 1f, 1f);
                unit2.transform.localEulerAngles = new Vector3(0, 0, 0);
                unit2.SetActive(true);
                unit2.GetComponent<pack_res>().initGift(temp_value, temp_i, true);
           

                temp_i++;
                int temp_addY = temp_i / m_HmaxCount;
                if (temp_addY < 5)
                {
                    unit2.GetComponent<UISprite>().alpha = 0.0f;
                    sys._instance.add_pos_anim(unit2, 0.6f, new Vector3(0, 100, 0), temp_i * 0.1f);
                    sys._instance.add_alpha_anim(unit2, 0.6f, 0.0f, 1.0f, temp_i * 0.1f);
                }
            }
        }

        Resources.UnloadUnusedAssets();
    }

}
