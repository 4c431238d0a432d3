/*
 * Gold reward popup: init sets the amount label and leaves the popup hidden; fUpdate is static and
 * shared.
 */
using UnityEngine;

public class PopupRpGold : MonoBehaviour
{
    static public float fUpdate = 0;
    public bool bMake = false;
    public UILocalize mLocalize;
    public UILabel labelReward;

    public void init(int nGold)
    {
        gameObject.SetActive(false);
        labelReward.text = nGold + "";
    }
}
