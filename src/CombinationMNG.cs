/*
 * Holds the recipe list and answers lookups by result item. The instance is found lazily in the
 * scene and cached in a static field.
 */
using UnityEngine;
using System.Collections.Generic;

public class CombinationMNG : MonoBehaviour {
    public List<Combination> listCombination;

    private static CombinationMNG instance = null;

    public static CombinationMNG getInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<CombinationMNG>();
        }
        return instance;
    }

    public bool isCombinable(Item item)
    {
        for (int a = 0; a < listCombination.Count; a++)
        {
            if (listCombination[a].itemDone == item)
            {
                if (GameMNG.getInstance().isCombinationAble(listCombination [a]))
                {
                    return true;
                }
                // Only the first recipe whose result is the item is checked. If GameMNG rejects
                // it, later recipes for the same item are not tried.
                break;
            }
        }
        return false;
    }

    public Combination getCombination(Item item)
    {
        for (int a = 0; a < listCombination.Count; a++)
        {
            if (listCombination[a].itemDone == item)
            {
                return listCombination[a];
            }
        }
        return null;
    }
}
