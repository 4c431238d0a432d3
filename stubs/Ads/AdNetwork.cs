// Stand-in for the mobile ad network SDK (rewarded and interstitial video ads).
using System;
using UnityEngine;

namespace Ads
{
    /// <summary>
    /// Shows no real ad: it logs what it would show, and a rewarded ad always counts as watched
    /// to the end, reported through the callback before ShowRewarded returns.
    /// </summary>
    public static class AdNetwork
    {
        public static int nRewardedShown;
        public static int nInterstitialShown;

        public static void ShowRewarded(Action<bool> onDone)
        {
            nRewardedShown++;
            Debug.Log("[Ads] rewarded ad shown, watched to the end");
            if (onDone != null)
            {
                onDone(true);
            }
        }

        public static void ShowInterstitial()
        {
            nInterstitialShown++;
            Debug.Log("[Ads] interstitial ad shown");
        }
    }
}
