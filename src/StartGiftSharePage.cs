/*
 * When enabled, grants and shows one item whose id was left in PlayerPrefs under "produce". The
 * key is then deleted, so the item is granted only once. Destroying the page also destroys a
 * PropSynthesisManager found in the scene.
 */
using UnityEngine;


public class StartGiftSharePage : MonoBehaviour {
    public GameObject m_pack_res;
    public GameObject m_root;


	void OnEnable()
	{
        if (PlayerPrefs.HasKey("produce"))
        {
            show_type(PlayerPrefs.GetInt("produce"));
            PlayerPrefs.DeleteKey("produce");
        }
	}

    void show_type(int _Itemid )
    {
		m_pack_res.SetActive(true);
		s_t_compose _compose = game_data._instance.get_t_compose(_Itemid);
		// The icon is loaded from ui/icon/<id>, and the label text is looked up from the entry's
		// language key.
		Texture _icon = Resources.Load("ui/icon/"+  _compose.id) as Texture;
		m_pack_res.GetComponent<UITexture>().mainTexture = _icon;
		m_pack_res.transform.Find("Sprite/Label").GetComponent<UILabel>().text = game_data._instance.get_t_language(_compose.key);

        game_player._instance.add_item(_Itemid, 1);
		
    }

	void OnDestroy()
	{
		Destroy(FindObjectOfType<PropSynthesisManager>());
		Destroy(gameObject);
	}
}
