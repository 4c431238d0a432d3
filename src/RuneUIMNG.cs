/*
 * Drives the rune upgrade screen. Every frame it passes each rune level from ProgramDataMNG to its
 * button by index and shows the gem total on two labels. An ad upgrade starts only while some rune
 * is below level 100, and afterViewedAD hands the upgrade to whichever scene manager is present,
 * then saves and redraws.
 */
using UnityEngine;
using System.Collections.Generic;

public class RuneUIMNG : MonoBehaviour
{
    public List<RuneUIButton> listRuneUIBtn;
    static RuneUIMNG instance;
    public UILabel labelDiamond;
    public UILabel labelDiamond2;

    public GameObject goNoUpgrade;

    public static RuneUIMNG getInstance()
    {
        if (instance == null)
        {
            instance = GameObject.FindObjectOfType<RuneUIMNG>();
        }
        return instance;
    }

    void Awake()
    {
        // Asks for a 720 by 1280 fullscreen resolution when this component awakes.
        Screen.SetResolution(720, 1280, true);
    }

    // Update is called once per frame
    void Update()
    {
        setUIBtnData();
    }

    public void setUIBtnData()
    {
        // Button i shows rune i, so listRuneLevel needs at least as many entries as listRuneUIBtn.
        for (int i = 0; i < listRuneUIBtn.Count; i++)
        {
            listRuneUIBtn[i].setUIBtnData(ProgramDataMNG.getInstance().listRuneLevel[i]);
        }
        labelDiamond.text = ProgramDataMNG.getInstance().nDiamond.ToString();
        labelDiamond2.text = ProgramDataMNG.getInstance().nDiamond.ToString();
    }

    public void watchAd()
    {
        bool bCanUpgrade = false;
        // The ad is offered only if at least one rune is below level 100; otherwise the no-upgrade
        // notice opens.
        for (int i = 0; i < ProgramDataMNG.getInstance().listRuneLevel.Count; i++)
        {
            if (ProgramDataMNG.getInstance().listRuneLevel[i] < 100)
            {
                bCanUpgrade = true;
                break;
            }
        }

        if (!bCanUpgrade)
        {
            goNoUpgrade.SetActive(true);
        }
        else
        {
            // The ad type is set before the rewarded ad is shown.
            ThirdPartyAdsMNG.getInstance().nAdType = 1;
            ThirdPartyAdsMNG.getInstance().RewardShow();
        }
    }

    public void afterViewedAD()
    {
        // The main scene manager comes first and the game-over manager second; if neither exists,
        // only the save and the redraw happen.
        if (MainSceneMNG.getInstance() != null)
        {
            MainSceneMNG.getInstance().upgradeAd();
        }
        else if (OverMNG.getInstance() != null)
        {
            OverMNG.getInstance().upgradeAd();
        }

        ProgramDataMNG.getInstance().saveData();
        setUIBtnData();
    }

    /// <summary>
    /// True when at least one rune below level 100 costs no more than the current gems to upgrade.
    /// </summary>
    public bool isNotice()
    {
        for (int i = 0; i < listRuneUIBtn.Count; i++)
        {
            if (listRuneUIBtn[i].nPrice <= ProgramDataMNG.getInstance().nDiamond && ProgramDataMNG.getInstance().listRuneLevel[i] < 100)
            {
                return true;
            }
        }
        return false;
    }
}
