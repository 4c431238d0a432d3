/*
 * Each frame shows 10 minutes plus 10 seconds per nSpeedAdTimes as "M m SS s"; with 3 it reads 10
 * m 30 s.
 */
using UnityEngine;
using System;

public class PnlSpeedAd : MonoBehaviour
{
    public UILabel labelLastTimeValue;

    private void Update()
    {
        TimeSpan timespan;
        timespan = new TimeSpan();
        timespan += TimeSpan.FromMinutes(10);
        timespan += TimeSpan.FromSeconds(10 * ProgramDataMNG.getInstance().nSpeedAdTimes);
        labelLastTimeValue.text = timespan.Minutes + " m " + timespan.Seconds.ToString("00") + " s";
    }
}
