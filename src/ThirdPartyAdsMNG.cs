using UnityEngine;
using Ads;

/// <summary>
/// Shows rewarded and interstitial ads. Callers set nAdType before RewardShow; a rewarded ad
/// watched to the end gives that type's reward: 0 champion-panel gems, 1 rune upgrade,
/// 2 speed time, 3 RP gift, 4 continue after defeat.
/// </summary>
public class ThirdPartyAdsMNG : MonoBehaviour
{
    private static ThirdPartyAdsMNG instance = null;
    public int nAdType;

    public static ThirdPartyAdsMNG getInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<ThirdPartyAdsMNG>();
        }
        return instance;
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    public void RewardShow()
    {
        AdNetwork.ShowRewarded(onRewardDone);
    }

    public void InterstitialShow()
    {
        AdNetwork.ShowInterstitial();
    }

    /// <summary>
    /// An ad closed early gives nothing and is not counted.
    /// </summary>
    void onRewardDone(bool bCompleted)
    {
        if (!bCompleted)
        {
            return;
        }

        if (nAdType == 0)
        {
            FindObjectOfType<PnlSelectChamp>().afterViewedAD();
        }
        else if (nAdType == 1)
        {
            RuneUIMNG.getInstance().afterViewedAD();
        }
        else if (nAdType == 2)
        {
            GameMNG.getInstance().setSpeedChangeTime();
        }
        else if (nAdType == 3)
        {
            GameMNG.getInstance().pnlMNG.pnlAdGift.afterViewedAD();
        }
        else if (nAdType == 4)
        {
            GameMNG.getInstance().pnlMNG.btnContinue.afterViewedAD();
        }

        ProgramDataMNG.getInstance().watchAd();
    }
}
