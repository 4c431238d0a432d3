/*
 * Describes one recipe, with the ingredient items in listItem and the resulting itemDone. It can
 * build an NGUI row showing that recipe under a scroll parent, with a combine button wired back to
 * this recipe.
 */
using UnityEngine;
using System.Collections.Generic;

public class Combination : MonoBehaviour
{
    public List<Item> listItem;
    public Item itemDone;

    public bool isHaving(Item item)
    {
        for (int a = 0; a < listItem.Count; a++)
        {
            // Compares by reference, so only the same Item object counts as held.
            if (listItem [a] == item)
            {
                return true;
            }
        }
        return false;
    }

    public GameObject getMenu(GameObject scroll, int nIndex, GameObject itemSprite)
    {
        GameObject goMenu = NGUITools.AddChild(scroll, ResourceMNG.getInstance().prefabItemMenu);
        goMenu.GetComponent<ListItemMenu>().btn.mCombination = this;
        for (int i = 0; i < listItem.Count; i++)
        {
            GameObject goItem = NGUITools.AddChild(goMenu, itemSprite);
            // Ingredients are laid out 110 units apart starting at x = -160: index 0 at -160, 1 at
            // -50 and 2 at 60, all left of the combine button at 213.
            goItem.transform.localPosition = new Vector3(-160 + 110*i, 0, 0);
            goItem.transform.localScale = new Vector3(1, 1, 1);
            goItem.GetComponent<UISprite>().spriteName = listItem[i].getSpriteName();
        }
        GameObject goBtnCombine = NGUITools.AddChild(goMenu, ResourceMNG.getInstance().prefabCombineBtn);
        goBtnCombine.transform.localPosition = new Vector3(213, 0, 0);
        goBtnCombine.transform.localScale = new Vector3(0.9f, 0.9f, 1);
        // The finished item sits leftmost at -280 and is drawn 1.2 times larger than the
        // ingredients.
        GameObject goItemDone = NGUITools.AddChild(goMenu, itemSprite);
        goItemDone.transform.localPosition = new Vector3(-280, 0, 0);
        goItemDone.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        goItemDone.GetComponent<UISprite>().spriteName = itemDone.getSpriteName();
        return goMenu;
    }
}
