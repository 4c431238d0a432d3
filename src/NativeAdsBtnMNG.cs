/*
 * Drives one promotion entry whose GameObject name picks the target app and its slot in
 * ProgramDataMNG.listAppDown (0 to 3). setAd shows the pre-install or after-install button from
 * that flag. PreInstalledBtnClick opens the store page and starts a timer, and about one second
 * later Update calls giveReward, which sets the flag, adds diamonds, shows the reward popup,
 * saves, and asks nativeMNG for a new random entry. Names that match no branch do nothing.
 */
using UnityEngine;

public class NativeAdsBtnMNG : MonoBehaviour
{

    public GameObject StellarFoxPreInstalled;
    public GameObject StellarFoxAfterInstalled;

    public GameObject ColorDashPreInstalled;
    public GameObject ColorDashAfterInstalled;

    public GameObject EzrealPreInstalled;
    public GameObject EzrealAfterInstalled;

    public GameObject GrabPreInstalled;
    public GameObject GrabAfterInstalled;

    public GameObject RewardPopup;
    public UILabel rewardGemLabel;

    public NativeAdMNG nativeMNG;

    /// <summary>
    /// Diamonds added per giveReward call; this value is also what the reward label shows.
    /// </summary>
    public int nRewardGem = 200;

    /// <summary>
    /// Becomes true once setAd has run after ProgramDataMNG reports bInit, so the deferred setup in
    /// Update happens only once.
    /// </summary>
    private bool bInit = false;
    /// <summary>
    /// Set by PreInstalledBtnClick. While it is true, Update adds frame time to fUpdate until the
    /// reward is due.
    /// </summary>
    private bool bUpdate = false;
    private float fUpdate = 0f;

    void Update()
    {
        if (bUpdate)
        {
            fUpdate += Time.deltaTime;
            // Example: at 60 frames per second, roughly 61 frames pass before fUpdate exceeds 1.0.
            // The flag and timer are cleared before giveReward, so it fires once per click.
            if (fUpdate > 1.0f)
            {
                bUpdate = false;
                fUpdate = 0f;
                giveReward();
            }
        }
        // The early return sits after the timer block so that a pending reward keeps counting
        // after setup has finished.
        if (bInit)
        {
            return;
        }
        // OnEnable also calls setAd without waiting for data. This repeat refreshes the buttons
        // once ProgramDataMNG reports bInit.
        if (ProgramDataMNG.getInstance().bInit)
        {
            setAd();
            bInit = true;
        }
    }

    void OnEnable()
    {
        setAd();
    }

    /// <summary>
    /// For the entry matching this object's name, hides both buttons and then shows one:
    /// pre-install when its listAppDown slot is false, after-install when it is true. Example: a
    /// ColorDash object with listAppDown[1] false shows ColorDashPreInstalled.
    /// </summary>
    void setAd()
    {
        if (this.gameObject.name == "StellarFox")
        {
            StellarFoxPreInstalled.SetActive(false);
            StellarFoxAfterInstalled.SetActive(false);
            if (!ProgramDataMNG.getInstance().listAppDown[0])
            {
                StellarFoxPreInstalled.SetActive(true);
            }
            else
            {
                StellarFoxAfterInstalled.SetActive(true);
            }
        }

        if (this.gameObject.name == "ColorDash")
        {
            ColorDashPreInstalled.SetActive(false);
            ColorDashAfterInstalled.SetActive(false);
            if (!ProgramDataMNG.getInstance().listAppDown[1])
            {
                ColorDashPreInstalled.SetActive(true);
            }
            else
            {
                ColorDashAfterInstalled.SetActive(true);
            }
        }

        if (this.gameObject.name == "EzrealMirrorBattle")
        {
            EzrealPreInstalled.SetActive(false);
            EzrealAfterInstalled.SetActive(false);
            if (!ProgramDataMNG.getInstance().listAppDown[2])
            {
                EzrealPreInstalled.SetActive(true);
            }
            else
            {
                EzrealAfterInstalled.SetActive(true);
            }
        }

        if (this.gameObject.name == "MasterOfGrab")
        {
            GrabPreInstalled.SetActive(false);
            GrabAfterInstalled.SetActive(false);
            if (!ProgramDataMNG.getInstance().listAppDown[3])
            {
                GrabPreInstalled.SetActive(true);
            }
            else
            {
                GrabAfterInstalled.SetActive(true);
            }
        }
    }


    /// <summary>
    /// Each call adds nRewardGem whatever the slot held before. Example: 500 diamonds with the
    /// default 200 becomes 700.
    /// </summary>
    public void giveReward()
    {
        if (this.gameObject.name == "StellarFox")
        {
            ProgramDataMNG.getInstance().listAppDown[0] = true;
            ProgramDataMNG.getInstance().nDiamond += this.nRewardGem;
            RewardPopup.SetActive(true);
            rewardGemLabel.text = nRewardGem.ToString();
            ProgramDataMNG.getInstance().saveData();
        }
        if (this.gameObject.name == "ColorDash")
        {
            ProgramDataMNG.getInstance().listAppDown[1] = true;
            ProgramDataMNG.getInstance().nDiamond += this.nRewardGem;
            RewardPopup.SetActive(true);
            rewardGemLabel.text = nRewardGem.ToString();
            ProgramDataMNG.getInstance().saveData();
        }
        if (this.gameObject.name == "EzrealMirrorBattle")
        {
            ProgramDataMNG.getInstance().listAppDown[2] = true;
            ProgramDataMNG.getInstance().nDiamond += this.nRewardGem;
            RewardPopup.SetActive(true);
            rewardGemLabel.text = nRewardGem.ToString();
            ProgramDataMNG.getInstance().saveData();
        }
        if (this.gameObject.name == "MasterOfGrab")
        {
            ProgramDataMNG.getInstance().listAppDown[3] = true;
            ProgramDataMNG.getInstance().nDiamond += this.nRewardGem;
            RewardPopup.SetActive(true);
            rewardGemLabel.text = nRewardGem.ToString();
            ProgramDataMNG.getInstance().saveData();
        }
        // Runs for every name, matched or not, and may pick the same entry again.
        nativeMNG.ShowAds();
    }


    public void PreInstalledBtnClick()
    {
        // The timer is armed before the store page opens. The code makes no install check here;
        // giveReward simply follows on the timer.
        bUpdate = true;
        if (this.gameObject.name == "StellarFox")
        {
            Application.OpenURL("market://details?id=com.example.stellarfox");
        }
        if (this.gameObject.name == "ColorDash")
        {
            Application.OpenURL("market://details?id=com.example.ColorDash");
        }
        if (this.gameObject.name == "EzrealMirrorBattle")
        {
            Application.OpenURL("market://details?id=com.example.EzrealMirror");
        }
        if (this.gameObject.name == "MasterOfGrab")
        {
            Application.OpenURL("market://details?id=com.example.MasterOfGrab");
        }
    }
    /// <summary>
    /// Opens the same store page as PreInstalledBtnClick but does not touch the timer, so no reward
    /// follows.
    /// </summary>
    public void AfterInstalledBtnClick()
    {
        if (this.gameObject.name == "StellarFox")
        {
            Application.OpenURL("market://details?id=com.example.stellarfox");
        }
        if (this.gameObject.name == "ColorDash")
        {
            Application.OpenURL("market://details?id=com.example.ColorDash");
        }
        if (this.gameObject.name == "EzrealMirrorBattle")
        {
            Application.OpenURL("market://details?id=com.example.EzrealMirror");
        }
        if (this.gameObject.name == "MasterOfGrab")
        {
            Application.OpenURL("market://details?id=com.example.MasterOfGrab");
        }
    }
}
