/*
 * RP shop category tab that tells mPnl to show sub-panel nIndex.
 */
using UnityEngine;

public class BtnRpShopCategory : MonoBehaviour
{
    public int nIndex;
    public PnlRpShop mPnl;

    public void OnClick()
    {
        mPnl.showSecondary(nIndex);
    }
}
