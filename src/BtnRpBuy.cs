/*
 * RP shop button that buys mItem and raises its own price by nGap after each purchase.
 */
using UnityEngine;

public class BtnRpBuy : MonoBehaviour
{
    public UILabel labelPrice;
    public int nGap;
    public int nPrice = 1;
    public Item mItem;

    private void Awake()
    {
        labelPrice.text = nPrice + "";
    }

    public virtual void OnClick()
    {
        // RP is spent only when getItem returns true, and reopening the shop panel updates the RP
        // label.
        if (GameMNG.getInstance().nRp >= nPrice)
        {
            if (GameMNG.getInstance().getItem(mItem))
            {
                GameMNG.getInstance().nRp -= nPrice;
                // With nPrice 1 and nGap 2, successive prices are 1, 3, 5.
                nPrice = nPrice + nGap;
                labelPrice.text = nPrice + "";
                GameMNG.getInstance().pnlMNG.pnlRpShop.openPnl();
            }
        }
    }
}
