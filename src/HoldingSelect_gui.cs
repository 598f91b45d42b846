/*
 * Lists the holding page's sections (memories, album, showroom) as animated rows under the
 * "select" child. The rows are rebuilt on every enable from a list that is filled once.
 */
using UnityEngine;
using System.Collections.Generic;

public class HoldingSelect_gui : MonoBehaviour {

    /// <summary>
    /// 三大模块的资源文件 
    /// </summary>
    [SerializeField]
    private GameObject m_boothRes;
    /// <summary>
    /// Kept across enables, so the three entries are added only on the first build.
    /// </summary>
    private List<HoldingBoothTypes> boothType = new List<HoldingBoothTypes>();


	void Start () {
	
	}

    void OnEnable()
    {
        initBoothType(boothType, 0);
    }

    private HoldingBoothTypes getBoothTarget(string index, string name,string icon, int exType = 0)
    {
        return new HoldingBoothTypes()
        {
            iIndex      = index,
            iName       = name,
            iIcon       = icon
        };
    }


    private void initBoothType(List<HoldingBoothTypes> boothType, int type)
    {
        GameObject root = transform.Find("select").gameObject;
		sys._instance.remove_child(root);
        // Filled only while empty, so the labels are looked up in the language table once, when
        // the list is filled.
        if (boothType.Count <= 0)
        {
            boothType.Add(getBoothTarget("memories_gui", game_data._instance.get_t_language("icon_Memory_ui02"), "ctg_zjmic_001"));
            boothType.Add(getBoothTarget("album_gui", game_data._instance.get_t_language("icon_Memory_ui03"), "ctg_zjmic_008"));
            boothType.Add(getBoothTarget("showroom_gui", game_data._instance.get_t_language("icon_Memory_ui05"), "ctg_zjmic_006"));
           
        }

        int temp_index = 0;
        foreach (HoldingBoothTypes item in boothType)
        {
            
            var instBooth = Instantiate(m_boothRes);
            instBooth.transform.parent = root.transform;
            // Rows stack downward 150 apart from y -60: -60, -210, -360.
            instBooth.transform.localPosition = new Vector3(0, -60 -150 *temp_index, 0);
            instBooth.transform.localEulerAngles = Vector3.zero;
            instBooth.transform.localScale = Vector3.one;

            // The object name carries the entry key, for example "album_gui".
            instBooth.transform.name = item.iIndex;

            instBooth.transform.Find("Label").GetComponent<UILabel>().text = item.iName;
            instBooth.transform.Find("icon").GetComponent<UISprite>().spriteName = item.iIcon;
            // Each row spans the full device width.
            instBooth.GetComponent<UISprite>().width = UIManager._instance.Device_Width;
            instBooth.SetActive(true);
            // Incremented before the animations, so the first row starts after 0.1 s.
            temp_index++;

            // Hidden before the fade so the row does not appear before its delay ends.
            instBooth.GetComponent<UISprite>().alpha = 0.0f;
            sys._instance.add_pos_anim(instBooth, 0.6f, new Vector3(0, 100, 0), temp_index * 0.1f);
            sys._instance.add_alpha_anim(instBooth, 0.6f, 0.0f, 1.0f, temp_index * 0.1f);
        }

        StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f,delegate(){sys._instance.play_sound ("sound/Others/Page Jump-1");}));
        Resources.UnloadUnusedAssets();
	}
}
