using UnityEngine;

/// <summary>
/// One grid cell of the shop, photo, gift and showroom grids: shows an item's or a compose's name
/// and icon. A cell set up by init (shop and photo grids) also acts on its own item when clicked;
/// gift and showroom cells send their clicks to HoldingPageManager, which reads m_isLock.
/// </summary>
public class pack_res : MonoBehaviour
{
    public UILabel m_name;
    public UITexture m_icon;
    public bool m_isLock;
    // The item of a cell set up by init; null for gift and compose cells.
    s_t_item m_item;

    public void init(int id, int index)
    {
        m_item = game_data._instance.get_t_item(id);
        m_isLock = false;
        show(m_item.name, m_item.icon);
    }

    public void initGift(s_t_item item, int index, bool isLock)
    {
        m_isLock = isLock;
        show(item.name, item.icon);
    }

    public void InitCompose(s_t_compose compose, int index)
    {
        m_isLock = false;
        // A compose's icon is named by its id.
        show(game_data._instance.get_t_language(compose.key), compose.id.ToString());
    }

    void show(string name, string icon)
    {
        m_name.text = name;
        m_icon.mainTexture = Resources.Load("ui/icon/" + icon) as Texture;
    }

    /// <summary>
    /// A recharge item goes to the store; an owned item is worn or used; any other item opens the
    /// buy dialog over the page the cell lies in.
    /// </summary>
    void click(GameObject obj)
    {
        if (m_item == null)
        {
            return;
        }
        s_t_item item = m_item;
        if (item.type == eBoothType.recharge)
        {
            Loading._instance.showGui();
            Stores.StoreService.Purchase(item.id.ToString(), delegate (bool paid)
            {
                if (paid)
                {
                    // ShopManager credits the diamonds and hides the loading overlay.
                    s_message message = new s_message();
                    message.m_type = "recharge2";
                    message.m_ints.Add(item.id);
                    cmessage_center._instance.add_message(message);
                }
                else
                {
                    Loading._instance.hideGui();
                }
            });
        }
        else if (game_player._instance.get_item_num(item.id.ToString()) > 0)
        {
            sys._instance.use_item(item);
        }
        else
        {
            // The cell lies in its page's grid root: the dialog returns to that page.
            ShopManager._instance.OpenBuyDialog(item, transform.parent.parent.gameObject);
        }
    }
}
