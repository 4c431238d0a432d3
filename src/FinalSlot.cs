/*
 * Shows how many of one final-tier item are owned: grey when the count is zero, white with an
 * "X3"-style label otherwise. Clicking shows that item's info.
 */
using UnityEngine;

public class FinalSlot : MonoBehaviour {
    /// <summary>
    /// Scratch copy of nCount that Mission.isAbleItemList decrements while matching, leaving nCount
    /// untouched.
    /// </summary>
    public int nCountCheck;
    public int nCount;
    public Item itemOrg;
    public GameObject goEffect;
    public UISprite spriteItem;
    public UILabel labelItem;

    public void refresh()
    {
        if (nCount == 0)
        {
            spriteItem.color = new Color(0.5f, 0.5f, 0.5f);
        }
        else
        {
            spriteItem.color = new Color(1, 1, 1);
            gameObject.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1);
        }
        labelItem.text = "X" + nCount;
    }

    public void OnClick()
    {
        GameMNG.getInstance().setItemInfo(itemOrg);
    }

    public void addItem()
    {
        nCount++;
        goEffect.SetActive(true);
    }

}
