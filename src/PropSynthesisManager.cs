/*
 * Private helpers for compose recipes: each s_t_compose carries five item-id and amount pairs.
 * FindItemNum checks the player's counts for every pair, and SynthesisItemNum deducts them. There
 * is also a percentage roll and a director-play request built from a "group,name" string.
 */
using UnityEngine;
using System.Collections.Generic;

public class PropSynthesisManager : MonoBehaviour {

    public string directorName{ get; private set; }

	public List<int> GetNewPropList;

    private bool Probability(float odds) //几率
    {
        // Odds are a fraction from 0 to 1. Range(0,100) gives 0 to 99, so 0.5 succeeds 50 times
        // in 100 and 0 never.
        odds *= 100;

        // Range(0,100) returns 0 to 99, so 0.5 becomes 50 and succeeds 50 times in 100, and 0
        // never succeeds.
        if (Random.Range(0, 100) < odds)
        {
                return true;
        }
        else {
            return false;
        }
    }
    /// <summary>
    /// Deducts the five pairs in order. DeductItem returns true in every case, so this returns
    /// true. No counts are checked here, so FindItemNum has to pass first or counts can drop below
    /// zero.
    /// </summary>
    private bool SynthesisItemNum(s_t_compose _s_item)
    {
        if (!DeductItem(_s_item.demand_0, _s_item.value_0))
            return false;

        if (!DeductItem(_s_item.demand_1, _s_item.value_1))
            return false;

        if (!DeductItem(_s_item.demand_2, _s_item.value_2))
            return false;

        if (!DeductItem(_s_item.demand_3, _s_item.value_3))
            return false;

        if (!DeductItem(_s_item.demand_4, _s_item.value_4))
            return false;
        return true;
    }

    private bool DeductItem(int Index,int num)
    {
        // An amount of 0 marks an empty slot and is skipped without reading the count.
        if (num == 0)
        {
            return true;
        }
        int cur = game_player._instance.get_item_num(Index.ToString());
        // cur -= num updates cur and passes the new value in one step. For example, item 12
        // holding 5 with an amount of 3 is stored as 2.
        game_player._instance.set_item_num(Index, cur -= num);//目标减去需求的值
        return true;
    }

    private bool FindItemNum( s_t_compose _s_item)
    {
        // Stops at the first slot the player is short on.
        if (!HasEnoughItem(_s_item.demand_0,_s_item.value_0))
            return false;

        if(!HasEnoughItem(_s_item.demand_1, _s_item.value_1))
            return false;

        if(!HasEnoughItem(_s_item.demand_2, _s_item.value_2))
            return false;

        if(!HasEnoughItem(_s_item.demand_3, _s_item.value_3))
            return false;

        if(!HasEnoughItem(_s_item.demand_4, _s_item.value_4))
            return false;
        return true;
    }

    private bool HasEnoughItem(int Index , int num)
    {
        if (num==0)
        {
            return true;
        }
        int cur = game_player._instance.get_item_num(Index.ToString());
        if (cur>=num)
        {
            return true;
        }
        return false;
    }

    private bool PlayDirector(string directorName)
    {
        // A string with no comma sends nothing, and parts beyond the second are ignored. Either
        // way the method returns true.
        string[] s = directorName.Split(',');
        if (s.Length>1)
        {
            s_message m = new s_message();
            m.m_type = "play_director";
            m.m_string.Add(s[0]);
            m.m_string.Add(s[1]);
            cmessage_center._instance.add_message(m);
        }
        return true;
    }
}
