/*
 * One mission whose condition is chosen by mType. The first time isClearAble finds the condition
 * true, clear marks the mission done, lights its icon unless hidden, adds nReward to GameMNG.nRp
 * and reports to GameMNG. While bClear stays set, later checks return false at once, so the reward
 * is not given twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mission : MonoBehaviour {
 	public enum Type
	{
       ItemList,
       TypeCount,
       TierCount,
       HpUnder,
       EnemyCount,
       FullSlot
	}

    public bool bClear = false;
    public bool bHidden = false;
    public GameObject goClear;
    public int nReward;
    public string strMissionName;
    public int nTier;
    /// <summary>
    /// Threshold for HpUnder, as a percentage of max HP, and for EnemyCount, as a monster count.
    /// </summary>
    public int nCount;
    public Mission.Type mType;
    /// <summary>
    /// listItemClear holds the items ItemList requires. listItemHave is rebuilt on each check and
    /// holds the requirements still unmatched.
    /// </summary>
    public List<Item> listItemClear;
    public List<Item> listItemHave = new List<Item>();

    public bool isClearAble()
    {
        if (bClear)
        {
            return false;
        }
        if (mType == Type.ItemList)
        {
            if (isAbleItemList())
            {
                clear();
                return true;
            }
        }
        else if (mType == Type.TypeCount)
        {
            if (isAbleTypeCount())
            {
                clear();
                return true;
            }
        }
        else if (mType == Type.TierCount)
        {
            if (isAbleTierCount())
            {
                clear();
                return true;
            }

        }
        else if (mType == Type.HpUnder)
        {
            // Clears when HP falls below nCount percent of max; fHpMax 200 with nCount 30 needs HP
            // under 60.
            if (GameMNG.getInstance().mChampion.fHP < (GameMNG.getInstance().mChampion.fHpMax * nCount / 100.0))
            {
                clear();
                return true;
            }
        }
        else if (mType == Type.EnemyCount)
        {
            // Needs strictly more monsters than nCount, so nCount 10 clears at 11.
            if (GameMNG.getInstance().listMonster.Count > nCount)
            {
                clear();
                return true;
            }
        }
        else if (mType == Type.FullSlot)
        {
            int nPlaceFilled = 0;
            for (int a = 0; a < GameMNG.getInstance().listPlace.Count; a++)
            {
                if (GameMNG.getInstance().listPlace[a].mItem != null)
                {
                    nPlaceFilled++;
                }
            }
            // Clears only when exactly 21 places hold an item.
            if (nPlaceFilled == 21)
            {
                clear();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Matches the required items first against owned final-tier copies, then against items on the
    /// board, and returns true once every requirement is matched.
    /// </summary>
    bool isAbleItemList()
    {
        listItemHave = new List<Item>();
        for (int a = 0; a < listItemClear.Count; a ++ )
        {
            listItemHave.Add(listItemClear[a]);
        }
        List<Item> listDelete = new List<Item>();
        for (int a = 0; a < GameMNG.getInstance().finalMNG.listFinalSlot.Count; a++)
        {
            // Works on nCountCheck so that one final-slot copy satisfies only one requirement,
            // leaving nCount unchanged.
            GameMNG.getInstance().finalMNG.listFinalSlot[a].nCountCheck = GameMNG.getInstance().finalMNG.listFinalSlot[a].nCount;
        }
        for (int a = 0; a < GameMNG.getInstance().finalMNG.listFinalSlot.Count; a++)
        {
            for (int b = 0; b < listItemHave.Count; b++)
            {
                if (GameMNG.getInstance().finalMNG.listFinalSlot[a].itemOrg == listItemHave[b].itemOrg && GameMNG.getInstance().finalMNG.listFinalSlot[a].nCountCheck > 0)
                {
                    GameMNG.getInstance().finalMNG.listFinalSlot[a].nCountCheck--;
                    listItemHave.RemoveAt (b);
                    // RemoveAt shifts later entries, so the scan restarts at 0, and the same slot
                    // keeps consuming requirements while copies remain. For example, with A, A, B
                    // required and a slot holding one A, one A is removed and the other waits for
                    // the board pass.
                    b = -1;
                
                }
                else
                {
                    continue;
                }
            }
        }
        for (int a = 0; a < GameMNG.getInstance().listPlace.Count; a++ )
        {
            if(GameMNG.getInstance().listPlace[a].mItem != null)
            {
                for(int b = 0; b < listItemHave.Count; b++)
                {
                    // Each filled place removes at most one matching requirement, so a board
                    // holding A and B finishes the example above.
                    if(GameMNG.getInstance().listPlace[a].mItem.itemOrg == listItemHave[b].itemOrg)
                    {
                        listItemHave.RemoveAt(b);
                        break;
                    }
                }
            }
        }
        if(listItemHave.Count == 0)
        {
            return true;
        }
        return false;
    }
    bool isAbleTypeCount()
    {
        return false;
    }
    bool isAbleTierCount()
    {
        listItemHave = new List<Item>();
        for (int a = 0; a < listItemClear.Count; a++)
        {
            listItemHave.Add(listItemClear[a]);
        }
        return false;
    }
    bool isAbleHpUnder()
    {
        return false;
    }
    bool isAbleEnemyCount()
    {
        return false;
    }

    void clear()
    {
        bClear = true;
        if (!bHidden)
        {
            goClear.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        }
        GameMNG.getInstance().nRp += nReward;
        GameMNG.getInstance().clearMission(this);
    }

    /// <summary>
    /// Re-applies the cleared look for a mission already marked bClear, without giving the reward
    /// again.
    /// </summary>
    public void clearMission()
    {
        if ((!bHidden) && bClear)
        {
            goClear.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        }
    }
}
