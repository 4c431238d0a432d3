/*
 * Opens the item info panel and shows mItem in it.
 */
using UnityEngine;

public class BtnRpInfo : MonoBehaviour
{
    public Item mItem;

    public void OnClick()
    {
        GameMNG.getInstance().pnlMNG.pnlItemInfo.gameObject.SetActive(true);
        GameMNG.getInstance().pnlMNG.pnlItemInfo.setItem(mItem);
    }
}
