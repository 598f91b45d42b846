/*
 * Loads the game's tab-separated tables once, when the component wakes, and answers lookups on
 * them afterwards. Each loader reads one Resources/text asset through dbc, parses every row into a
 * record and appends it to a private list or dictionary; the getters then search or return those
 * collections. List lookups run front to back in table order. Several getters hand back the stored
 * list itself, so whatever a caller does to it changes the table for every other caller.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's tables, loaded from Resources/text in Awake, and its build settings.
/// </summary>
public class game_data : MonoBehaviour
{
    /// <summary>
    /// Set by the first game_data to wake; a later one still loads its own tables but is not
    /// reachable through this field.
    /// </summary>
    public static game_data _instance;

    // Settings the scene sets.
    public int m_review = 0;
    public string m_AttentionURL = "https://example.com/follow";
    public e_distribution_channel m_distribution_channel = e_distribution_channel.channel_android_universal;

    /// <summary>
    /// Key to text; the language and explain tables are kept apart, so one key can have a different
    /// text in each.
    /// </summary>
    Dictionary<string, string> m_language = new Dictionary<string, string>();
    Dictionary<string, string> m_explain = new Dictionary<string, string>();
    /// <summary>
    /// Records in table order; the lookups below search these front to back.
    /// </summary>
    List<s_t_item> m_items = new List<s_t_item>();
    List<s_t_compose> m_composes = new List<s_t_compose>();
    List<s_t_memory> m_memories = new List<s_t_memory>();
    List<s_t_value> m_album = new List<s_t_value>();
    List<s_t_level> m_levels = new List<s_t_level>();
    List<s_t_StartBehavior> m_startBehaviors = new List<s_t_StartBehavior>();

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        // The tables load even when _instance was already set, and every loader appends rather
        // than replaces, so these calls must run once per component; a second run would duplicate
        // each row. If one loader throws, the tables after it stay empty.
        load_language("language", m_language);
        load_language("explain", m_explain);
        load_item();
        load_compose();
        load_memory();
        load_album();
        load_level();
        load_StartBehavior();
    }

    /// <summary>
    /// Two columns: key, text.
    /// </summary>
    void load_language(string name, Dictionary<string, string> table)
    {
        dbc d = new dbc();
        d.load_txt(name);
        for (int i = 0; i < d.get_y(); i++)
        {
            // A repeated key keeps the text of its last row; a row with only one cell maps its key
            // to "".
            table[d.get(0, i)] = d.get(1, i);
        }
    }

    /// <summary>
    /// id, name, icon, text, type, type_ex, source, isSexy, showLevel, goods, dia_cost, gold_cost,
    /// value_0, value_2.
    /// </summary>
    void load_item()
    {
        dbc d = new dbc();
        d.load_txt("item");
        for (int i = 0; i < d.get_y(); i++)
        {
            s_t_item item = new s_t_item();
            // Numeric columns go through int.Parse, so a blank or non-numeric cell, or a row too
            // short to reach the column (dbc.get then gives ""), throws FormatException and ends
            // Awake here.
            item.id = int.Parse(d.get(0, i));
            item.name = d.get(1, i);
            item.icon = d.get(2, i);
            item.text = d.get(3, i);
            item.type = int.Parse(d.get(4, i));
            item.type_ex = int.Parse(d.get(5, i));
            item.source = int.Parse(d.get(6, i));
            item.isSexy = int.Parse(d.get(7, i));
            item.showLevel = int.Parse(d.get(8, i));
            item.goods = int.Parse(d.get(9, i));
            item.dia_cost = int.Parse(d.get(10, i));
            item.gold_cost = int.Parse(d.get(11, i));
            item.value_0 = d.get(12, i);
            item.value_2 = d.get(13, i);
            m_items.Add(item);
        }
    }

    /// <summary>
    /// id, key, luckType, tag, then demand_n and value_n for n = 0..4.
    /// </summary>
    void load_compose()
    {
        dbc d = new dbc();
        d.load_txt("compose");
        for (int i = 0; i < d.get_y(); i++)
        {
            s_t_compose compose = new s_t_compose();
            compose.id = int.Parse(d.get(0, i));
            compose.key = d.get(1, i);
            compose.luckType = d.get(2, i);
            compose.tag = int.Parse(d.get(3, i));
            compose.demand_0 = int.Parse(d.get(4, i));
            compose.value_0 = int.Parse(d.get(5, i));
            compose.demand_1 = int.Parse(d.get(6, i));
            compose.value_1 = int.Parse(d.get(7, i));
            compose.demand_2 = int.Parse(d.get(8, i));
            compose.value_2 = int.Parse(d.get(9, i));
            compose.demand_3 = int.Parse(d.get(10, i));
            compose.value_3 = int.Parse(d.get(11, i));
            compose.demand_4 = int.Parse(d.get(12, i));
            compose.value_4 = int.Parse(d.get(13, i));
            m_composes.Add(compose);
        }
    }

    /// <summary>
    /// id, index, godFeel, icon, slogan, UnlockExplan, lockExplan, playSctrpt.
    /// </summary>
    void load_memory()
    {
        dbc d = new dbc();
        d.load_txt("memory");
        for (int i = 0; i < d.get_y(); i++)
        {
            s_t_memory memory = new s_t_memory();
            memory.m_id = int.Parse(d.get(0, i));
            memory.m_index = d.get(1, i);
            memory.m_goodFeel = d.get(2, i);
            memory.m_icon = d.get(3, i);
            memory.m_slogan = d.get(4, i);
            memory.m_UnlockExplan = d.get(5, i);
            memory.m_lockExplan = d.get(6, i);
            memory.m_playScript = d.get(7, i);
            m_memories.Add(memory);
        }
    }

    /// <summary>
    /// id, key, value_0, value_1, value_3.
    /// </summary>
    void load_album()
    {
        dbc d = new dbc();
        d.load_txt("album");
        for (int i = 0; i < d.get_y(); i++)
        {
            s_t_value value = new s_t_value();
            value.id = int.Parse(d.get(0, i));
            value.key = d.get(1, i);
            value.value_0 = d.get(2, i);
            value.value_1 = d.get(3, i);
            value.value_3 = int.Parse(d.get(4, i));
            m_album.Add(value);
        }
    }

    /// <summary>
    /// level, experience, PlayScript, item_ID1..item_ID5.
    /// </summary>
    void load_level()
    {
        dbc d = new dbc();
        d.load_txt("level");
        for (int i = 0; i < d.get_y(); i++)
        {
            // Level and experience go in through the constructor; the other columns are set after
            // it.
            s_t_level level = new s_t_level(int.Parse(d.get(0, i)), int.Parse(d.get(1, i)));
            level.PlayScript = d.get(2, i);
            level.item_ID1 = int.Parse(d.get(3, i));
            level.item_ID2 = int.Parse(d.get(4, i));
            level.item_ID3 = int.Parse(d.get(5, i));
            level.item_ID4 = int.Parse(d.get(6, i));
            level.item_ID5 = int.Parse(d.get(7, i));
            m_levels.Add(level);
        }
    }

    /// <summary>
    /// id, needValue, tag, behavior.
    /// </summary>
    void load_StartBehavior()
    {
        dbc d = new dbc();
        d.load_txt("StartBehavior");
        for (int i = 0; i < d.get_y(); i++)
        {
            m_startBehaviors.Add(new s_t_StartBehavior(int.Parse(d.get(0, i)), int.Parse(d.get(1, i)), int.Parse(d.get(2, i)), d.get(3, i)));
        }
    }

    /// <summary>
    /// The text of a language key; the key itself when the table lacks it.
    /// </summary>
    public string get_t_language(string key)
    {
        string text;
        // A key absent from the table comes back unchanged, e.g. "title" returns "title", so a gap
        // shows the key on screen instead of failing.
        return m_language.TryGetValue(key, out text) ? text : key;
    }

    public string get_explain_language(string key)
    {
        string text;
        return m_explain.TryGetValue(key, out text) ? text : key;
    }

    /// <summary>
    /// Null when the table has no item of that id.
    /// </summary>
    public s_t_item get_t_item(int id)
    {
        // A linear search that returns the first item whose id matches; a later row with the same
        // id is never found. When nothing matches, Find gives the type's default.
        return m_items.Find(item => item.id == id);
    }

    /// <summary>
    /// Ids of the items of that type, in table order.
    /// </summary>
    public List<int> get_itemList(int type)
    {
        // A new list on each call, so the caller may change it without touching m_items.
        List<int> ids = new List<int>();
        foreach (s_t_item item in m_items)
        {
            if (item.type == type)
            {
                ids.Add(item.id);
            }
        }
        return ids;
    }

    /// <summary>
    /// Every item, in table order.
    /// </summary>
    public List<s_t_item> get_t_itemList()
    {
        // The stored list itself, not a copy: adding, removing or reordering it changes what
        // get_t_item and get_itemList see.
        return m_items;
    }

    public s_t_compose get_t_compose(int id)
    {
        return m_composes.Find(compose => compose.id == id);
    }

    public List<int> get_composeLenght()
    {
        // Ids in table order, in a new list; repeated ids stay repeated.
        return m_composes.ConvertAll(compose => compose.id);
    }

    public s_t_memory get_t_memory(int id)
    {
        return m_memories.Find(memory => memory.m_id == id);
    }

    public List<int> get_memoryLenght()
    {
        return m_memories.ConvertAll(memory => memory.m_id);
    }

    public List<s_t_value> get_t_Album()
    {
        return m_album;
    }

    /// <summary>
    /// The levels by experience needed, lowest first.
    /// </summary>
    public List<s_t_level> get_LevelList()
    {
        // Sorts the stored list in place on every call, with s_t_level as the comparer, so
        // m_levels keeps that order afterwards and anyone holding the list sees it change.
        // List.Sort is not stable, so levels that compare equal may swap places.
        m_levels.Sort(new s_t_level());
        return m_levels;
    }

    public List<s_t_StartBehavior> get_StartBehaviorLenght()
    {
        // The stored list in table order, not a copy; changes made through it reach every caller.
        return m_startBehaviors;
    }
}
