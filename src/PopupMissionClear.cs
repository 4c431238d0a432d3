/*
 * Mission-clear popup: init fills the localized mission name and reward and leaves the popup
 * hidden. The static fUpdate is shared by all instances.
 */
using UnityEngine;

public class PopupMissionClear : MonoBehaviour
{
    static public float fUpdate = 0;
    public bool bMake = false;
    public UILocalize mLocalize;
    public UILabel labelReward;

    public void init(Mission mission)
    {
        gameObject.SetActive(false);
        mLocalize.key = mission.strMissionName;
        mLocalize.value = Localization.Get(mission.strMissionName);
        labelReward.text = mission.nReward + "";
    }
}
