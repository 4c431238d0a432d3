/*
 * RP shop button whose purchase applies an instant effect chosen by nIndex instead of granting an
 * item; charging and price growth work as in the base class.
 */
using UnityEngine;

public class BtnRpBuyExpendable : BtnRpBuy
{
    public int nIndex;

    public override void OnClick()
    {
        if (GameMNG.getInstance().nRp >= nPrice)
        {
            if (doExpandableEffect())
            {
                GameMNG.getInstance().nRp -= nPrice;
                nPrice = nPrice + nGap;
                labelPrice.text = nPrice + "";
                GameMNG.getInstance().pnlMNG.pnlRpShop.openPnl();
            }
        }
    }

    /// <summary>
    /// Index 0 refills HP, 1 refills MP, 2 grants RP gold; a refill is refused, with nothing
    /// charged, when the stat is already above 95%, e.g. HP 96 of 100 gives 0.96. Other indices
    /// succeed with no effect.
    /// </summary>
    private bool doExpandableEffect()
    {
        if (nIndex == 0)
        {
            if (GameMNG.getInstance().mChampion.fHP / GameMNG.getInstance().mChampion.fHpMax > 0.95f)
            {
                return false;
            }
            GameMNG.getInstance().mChampion.fHP = GameMNG.getInstance().mChampion.fHpMax;
        }
        else if (nIndex == 1)
        {
            if (GameMNG.getInstance().mChampion.fMP / GameMNG.getInstance().mChampion.fMpMax > 0.95f)
            {
                return false;
            }
            GameMNG.getInstance().mChampion.fMP = GameMNG.getInstance().mChampion.fMpMax;
        }
        else if(nIndex == 2)
        {
            // Integer Random.Range excludes its upper bound, so this yields 50 to 100.
            GameMNG.getInstance().getRpGold(Random.Range(50, 101));
        }

        return true;
    }
}
