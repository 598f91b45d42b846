using UnityEngine;

/// <summary>
/// Dresses girl01: the saved outfit (AutonomyItemPart + type) or an activity's outfit.
/// </summary>
public class DressUpBehavior : MonoBehaviour, IMessage
{
    public static DressUpBehavior _instance;

    // The item types whose choice ShopManager.PayItem saves as "AutonomyItemPart" + type.
    static readonly int[] s_partTypes = { eBoothType.hair, eBoothType.decoration, eBoothType.headwear, eBoothType.shoes };

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    void Start()
    {
        cmessage_center._instance.add_handle(this);
    }

    void OnDestroy()
    {
        cmessage_center._instance.remove_handle(this);
    }

    /// <summary>
    /// Puts each saved item on girl01; types with nothing saved, or an id missing from the item
    /// table, are left as they are.
    /// </summary>
    public void ChangeDress()
    {
        unit girl = director._instance.get_unit("girl01").GetComponent<unit>();
        foreach (int type in s_partTypes)
        {
            string key = "AutonomyItemPart" + type;
            if (!PlayerPrefs.HasKey(key))
            {
                continue;
            }
            s_t_item item = game_data._instance.get_t_item(PlayerPrefs.GetInt(key));
            if (item != null)
            {
                girl.change_part(item.icon, 0);
            }
        }
    }

    /// <summary>
    /// Puts on the outfit of an activity type, e.g. 5 gives "body05"; body00 is the default.
    /// </summary>
    public void Change(int type)
    {
        director._instance.get_unit("girl01").GetComponent<unit>().change_part("body" + type.ToString("00"), 0);
    }

    void IMessage.message(s_message message)
    {
        if (message.m_type == "Reset_Dress")
        {
            ChangeDress();
        }
        else if (message.m_type == "item_part")
        {
            s_t_item item = (s_t_item)message.m_object[0];
            director._instance.get_unit("girl01").GetComponent<unit>().change_part(item.icon, 0);
        }
    }

    void IMessage.net_message(s_net_message message)
    {
    }
}
