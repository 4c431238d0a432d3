/*
 * Gift panel that shows a box's RP range, starts a rewarded ad, and after the ad grants a random
 * RP amount from that range.
 */
using UnityEngine;

public class PnlAdGift : MonoBehaviour
{
    public UILabel labelRandomValue;
    private RpBox mBox;

    public void setRandomValue(RpBox box)
    {
        mBox = box;
        labelRandomValue.text = box.nMin + " ~ " + box.nMax;
    }

    public void closePnl()
    {
        gameObject.SetActive(false);
    }

    public void watchAd()
    {
        ThirdPartyAdsMNG.getInstance().nAdType = 3;
        ThirdPartyAdsMNG.getInstance().RewardShow();
    }

    /// <summary>
    /// Needs setRandomValue first so mBox is set; the range is inclusive because of the +1: nMin 5
    /// and nMax 10 give 5 to 10.
    /// </summary>
    public void afterViewedAD()
    {
        int nValue = Random.Range(mBox.nMin, mBox.nMax + 1);
        Debug.Log(nValue);
        GameMNG.getInstance().nRp += nValue;
        GameMNG.getInstance().removeBox();
        GameMNG.getInstance().pnlMNG.closePnl(gameObject);
        GameMNG.getInstance().pnlMNG.getGem(nValue);
    }
}
