/*
 * Plays the Notice and Main scenes through host commands: saving and loading progress, language
 * choice, continue level, Escape handling, champion and rune shops, quests, daily reward,
 * settings, sharing, promoted apps and the start-game choices. start loads scene 0 and waits 1.5
 * s, past the switch to Main that happens between 0.8 and 1.2 s. captured and withSetting wrap
 * commands with redirected console output or a temporary environment variable, restoring either
 * afterwards. The host reports opened links and activities on standard output and reads language,
 * hosts and installed packages from the environment.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Ads;
using PlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Jobs 1-13: the Notice and Main scenes as the player meets them.</summary>
public class MainTests : World
{
    /// <summary>Scene 0, then Main after its second.</summary>
    static void start()
    {
        Player.loadScene(0);
        run("wait 1.5");
    }

    /// <summary>Runs the commands with standard output captured; returns it.</summary>
    static string captured(params string[] arrCommand)
    {
        // The old writer is restored in finally, so a command that throws does not leave output
        // redirected for later tests.
        TextWriter writerOld = Console.Out;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            run(arrCommand);
        }
        finally
        {
            Console.SetOut(writerOld);
        }
        return writer.ToString();
    }

    /// <summary>Runs the action with an environment setting, restoring it after.</summary>
    static void withSetting(string strName, string strValue, Action action)
    {
        // The previous value, possibly null, is put back afterwards; setting null removes the
        // variable, so a setting that was unset stays unset.
        string strOld = Environment.GetEnvironmentVariable(strName);
        Environment.SetEnvironmentVariable(strName, strValue);
        try
        {
            action();
        }
        finally
        {
            Environment.SetEnvironmentVariable(strName, strOld);
        }
    }

    [Fact]
    public void Job01_NoticeLoadsProgressThenOpensMain()
    {
        Player.loadScene(0);
        // Loading scene 0 initialises data, writes progress to ProgramData and turns sound on.
        Assert.True(data.bInit);
        Assert.NotEqual("", PlayerPrefs.GetString("ProgramData"));
        Assert.True(data.soundOnOff);
        // The Notice scene is still active at 0.8 s and Main is active at 1.2 s.
        run("wait 0.8");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        run("wait 0.4");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(MainSceneMNG.getInstance());

        // Values stored with saveData come back after the player is reset and scene 0 loads again.
        data.nDiamond = 123;
        data.listRuneLevel[11] = 4;
        data.saveData();
        Player.reset(strDataPath);
        Scenes.register();
        Player.loadScene(0);
        Assert.Equal(123, data.nDiamond);
        Assert.Equal(4, data.listRuneLevel[11]);
    }

    [Fact]
    public void Job02_MainShowsFiguresIconsAndSystemLanguage()
    {
        PlayerPrefs.SetInt("LevelMax", 45);
        // Korean from the environment sets the language on this first play; with LevelMax 45 the
        // continue level is 16 and continue gold is 15 plus count times gold for the first 15
        // waves.
        withSetting("GAME_LANGUAGE", "Korean", start);
        Assert.Equal("45", label("LabelLevelMax"));
        Assert.Equal("16", label("LabelLevelContinue"));
        int nGold = 15;
        for (int i = 0; i < 15; i++)
        {
            nGold += DataMNG.getInstance().listWave[i].nCount * DataMNG.getInstance().listWave[i].nGold;
        }
        Assert.Equal(nGold.ToString(), label("LabelGoldContinue"));
        Assert.Equal(nGold, data.nGoldContinue);
        Assert.Equal("한국어", Localization.language);
        Assert.False(active("IconChampion") || active("IconQuest") || active("IconUpgrade"));

        // The notification icons stay hidden until gems and the first quest count are set high,
        // and they show after a 0.1 s wait.
        data.nDiamond = 1000;
        data.listQuestCount[0] = 100;
        run("wait 0.1");
        Assert.True(active("IconChampion") && active("IconQuest") && active("IconUpgrade"));
    }

    [Fact]
    public void LanguageIsPickedOnlyOnTheFirstPlay()
    {
        start();
        // With one play recorded, the environment language is ignored and English stays.
        data.nPlayTimes = 1;
        withSetting("GAME_LANGUAGE", "Korean", () => run("scene 1", "wait 0.1"));
        Assert.Equal("English", Localization.language);
    }

    /// <summary>
    /// A LevelMax of 20 gives no continue and hides SkipWave; SkipWave shows whenever the continue
    /// level is positive.
    /// </summary>
    [Theory]
    [InlineData(20, 0)]
    [InlineData(21, 6)]
    [InlineData(200, 91)]
    [InlineData(250, 96)]
    public void ContinueLevelGoesUpByFivePerTenWaves(int nLevelMax, int nContinue)
    {
        PlayerPrefs.SetInt("LevelMax", nLevelMax);
        start();
        Assert.Equal(nContinue, data.nLevelContinue);
        Assert.Equal(nContinue > 0, active("SkipWave"));
    }

    [Fact]
    public void Job03_EscapeClosesTopmostPanelElseTogglesExit()
    {
        start();
        // Escape closes only the champion info, then the champion panel; with nothing open it
        // toggles the exit panel, which also closes with No and quits with Yes.
        run("tap BtnChamp", "tap BtnChampInfoBase", "key escape");
        Assert.False(active("PnlChampInfoBase"));
        Assert.True(active("PnlSelectChamp"));
        run("key escape");
        Assert.False(active("PnlSelectChamp"));
        Assert.False(active("PnlExit"));
        run("key escape");
        Assert.True(active("PnlExit"));
        run("key escape");
        Assert.False(active("PnlExit"));
        run("tap BtnSetting", "key escape");
        Assert.False(active("PnlSetting") || active("PnlExit"));
        run("key escape", "tap BtnNo");
        Assert.False(active("PnlExit"));
        run("key escape", "tap BtnYes");
        Assert.True(Player.bQuit);
    }

    [Fact]
    public void Job04_ChampionPanelScrollBuySelectAndInfo()
    {
        start();
        // A scroll of 400 units to the left selects champion 2.
        run("tap BtnChamp", "send ChampScroll MoveRelative -400 0 0", "wait 0.1");
        Assert.Equal(2, find<PnlSelectChamp>("PnlSelectChamp").nSelect);
        Assert.Equal("Heimerdinger", label("LabelChampName"));
        Assert.Equal("1500", label("BtnChampBuy/LabelPrice"));

        // Buying without gems plays the disabled sound and changes nothing; with 2000 gems the
        // 1500 price leaves 500 and hides the buy button.
        run("tap BtnChampBuy");
        Assert.Equal(0, data.listChampHave[2]);
        Assert.Equal(SoundMNG.getInstance().disabledSound, SoundMNG.getInstance().sfxAudio.clipLast);

        data.nDiamond = 2000;
        run("wait 0.1", "tap BtnChampBuy");
        Assert.Equal(1, data.listChampHave[2]);
        Assert.Equal(500, data.nDiamond);
        Assert.False(active("BtnChampBuy"));
        // Selecting saves index 2 in champSelect and shows the selected mark.
        run("tap BtnChampSelect");
        Assert.Equal(2, PlayerPrefs.GetInt("champSelect"));
        Assert.True(active("ChampSelected"));

        run("tap BtnChampInfoBase");
        Assert.Equal("40", label("LabelAttack"));
        Assert.Equal("1100", label("PnlChampInfoBase/LabelHp"));
        Assert.Equal("Skill_Heimerdinger_1", find<UISprite>("BtnSkillUI0").spriteName);
        run("tap BtnSkillUI0");
        Assert.Equal("Missile Volley", label("SkillDescription/LabelSkillName"));
        Assert.Equal("MP50", label("SkillDescription/LabelSkillMp"));
        Assert.Equal("8s", label("SkillDescription/LabelSkillCooltime"));
        Assert.Equal("Fires five missiles at a random monster.", label("SkillDescription/LabelSkillDesc"));
        run("tap BtnSkillUI0");
        Assert.False(active("SkillDescription"));
    }

    [Fact]
    public void Job05_ChampionPanelAdGivesGemsAndCountsAnAd()
    {
        start();
        // The ad counter rises by one, the gem reward falls between 100 and 300, and quest counter
        // 7 counts the ad.
        int nShown = AdNetwork.nRewardedShown;
        run("tap BtnChamp", "tap BtnChampAd");
        Assert.Equal(nShown + 1, AdNetwork.nRewardedShown);
        Assert.InRange(data.nDiamond, 100, 300);
        Assert.Equal(data.nDiamond.ToString(), label("PnlGetGem/LabelGem"));
        Assert.Equal(1, data.listQuestCount[7]);
    }

    [Fact]
    public void Job06_RunesUpgradeWithGemsUpToMaxAndByAd()
    {
        start();
        // Rune 0 at level 0 costs 10 gems and shows 20 for its next level; rune 3 at 100 shows MAX
        // and refuses, and 5 gems cannot buy rune 1.
        data.nDiamond = 100;
        data.listRuneLevel[3] = 100;
        run("tap BtnRune", "tap Rune0/BtnUpgrade");
        Assert.Equal(1, data.listRuneLevel[0]);
        Assert.Equal(90, data.nDiamond);
        Assert.Equal("20", label("Rune0/BtnUpgrade/LabelPrice"));
        Assert.Equal("+1%", label("Rune0/LabelValue"));
        Assert.Equal("MAX", label("Rune3/BtnUpgrade/LabelPrice"));
        run("tap Rune3/BtnUpgrade");
        Assert.Equal(100, data.listRuneLevel[3]);
        Assert.Equal(90, data.nDiamond);

        data.nDiamond = 5;
        run("tap Rune1/BtnUpgrade");
        Assert.Equal(0, data.listRuneLevel[1]);

        // The ad raises one rune by one level: 1 + 100 + 1 gives the total of 102.
        run("tap BtnRuneAd");
        int nLevels = 0;
        foreach (int nLevel in data.listRuneLevel)
        {
            nLevels += nLevel;
        }
        Assert.Equal(102, nLevels);
        Assert.True(active("PnlUpgradeAd"));
    }

    [Fact]
    public void RuneAdIsRefusedWhenEveryRuneIsAtMax()
    {
        start();
        for (int i = 0; i < data.listRuneLevel.Count; i++)
        {
            data.listRuneLevel[i] = 100;
        }
        // With every rune at 100 the ad is not shown and a notice opens instead; Escape closes
        // just that notice.
        int nShown = AdNetwork.nRewardedShown;
        run("tap BtnRune", "tap BtnRuneAd");
        Assert.True(active("PnlNoUpgrade"));
        Assert.Equal(nShown, AdNetwork.nRewardedShown);
        run("key escape");
        Assert.False(active("PnlNoUpgrade"));
        Assert.True(active("PnlRune"));
    }

    [Fact]
    public void Job07_QuestsShowCountsAndPayTierByTier()
    {
        start();
        // Quest 0 at 600 pays 20 for its first tier and 50 for its second, 70 from 0 gems; the
        // third tap is refused because 600 is below the next goal of 2000.
        data.listQuestCount[0] = 600;
        data.listQuestProgrss[7] = 4;
        data.listQuestCount[7] = 60;
        run("tap BtnQuest", "wait 0.1");
        Assert.Equal("600/100", label("Quest0/LabelCount"));
        Assert.Equal("20", label("Quest0/LabelReward"));
        run("tap Quest0/BtnGetGem", "tap Quest0/BtnGetGem", "tap Quest0/BtnGetGem");
        Assert.Equal(70, data.nDiamond);
        Assert.Equal(2, data.listQuestProgrss[0]);
        Assert.Equal("600/2000", label("Quest0/LabelCount"));
        Assert.Equal("100", label("Quest0/LabelReward"));
        // Quest 7 at progress 4 shows Done and pays nothing more.
        Assert.Equal("Done", label("Quest7/LabelReward"));
        Assert.Equal("60/50", label("Quest7/LabelCount"));
        run("tap Quest7/BtnGetGem");
        Assert.Equal(70, data.nDiamond);
    }

    [Fact]
    public void Job08_DailyRewardFromTheTimeServerOncePerDay()
    {
        // Binding port 0 lets the system pick a free loopback port, which is released and handed
        // to the time server.
        TcpListener tcp = new TcpListener(IPAddress.Loopback, 0);
        tcp.Start();
        int nPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
        tcp.Stop();
        HttpListener server = TimeServer.start(nPort);
        try
        {
            // The hosts setting points the game's time-server host at that local port.
            withSetting("GAME_WWW_HOSTS", "time-server.example=127.0.0.1:" + nPort, () =>
            {
                Player.loadScene(0);
                data.listChampHave[1] = 1;
                data.listChampHave[3] = 1;
                run("wait 1.5");
                // The first visit pays 500 gems and stamps today; a second visit the same day pays
                // nothing, and moving the stamp back a day pays again.
                Assert.Equal("500", label("PnlDailyReward/LabelReward"));
                Assert.Equal("200", label("PnlDailyReward/LabelAdditional"));
                Assert.Equal(500, data.nDiamond);
                Assert.Equal(DateTime.Today, data.mTimeReward);

                run("key escape", "scene 1", "wait 0.2");
                Assert.False(active("PnlDailyReward"));
                Assert.Equal(500, data.nDiamond);

                data.mTimeReward = DateTime.Today.AddDays(-1);
                run("scene 1", "wait 0.2");
                Assert.True(active("PnlDailyReward"));
                Assert.Equal(1000, data.nDiamond);
            });
        }
        finally
        {
            // The server is stopped even when an assertion fails.
            server.Stop();
        }
    }

    [Fact]
    public void Job09_SoundOffMutesMusicAndSilencesButtons()
    {
        start();
        AudioSource sfx = SoundMNG.getInstance().sfxAudio;
        run("tap BtnSetting");
        Assert.Equal(SoundMNG.getInstance().buttonSound, sfx.clipLast);
        Assert.False(SoundMNG.getInstance().bgmAudio.mute);
        Assert.True(SoundMNG.getInstance().bgmAudio.isPlaying);
        // Clearing clipLast shows that, with sound turned off, closing the panel plays no clip.
        sfx.clipLast = null;
        run("tap BtnSound", "wait 0.1");
        Assert.False(data.soundOnOff);
        Assert.Equal(0, PlayerPrefs.GetInt("soundOnOff"));
        Assert.True(active("BtnSound/LabelOff") && !active("BtnSound/LabelOn"));
        Assert.True(SoundMNG.getInstance().bgmAudio.mute);
        run("tap PnlSetting/BtnClose");
        Assert.Null(sfx.clipLast);
    }

    [Fact]
    public void Job09_HelpPopupTabsTwelvePagesAndTips()
    {
        start();
        run("tap BtnSetting", "tap BtnHelp");
        Assert.NotNull(GameObject.Find("Camera/HelpPopup(Clone)"));
        Assert.Equal("1/12", label("LabelPage"));
        Assert.Equal("Btn_Basic_Selected", find<UISprite>("BtnTutorial").spriteName);
        // Eleven Next taps reach page 12, where Next is disabled; one more tap is ignored, and
        // Prev returns to page 11.
        for (int i = 0; i < 11; i++)
        {
            run("tap BtnNext");
        }
        Assert.Equal("12/12", label("LabelPage"));
        Assert.True(active("Page12"));
        Assert.Equal(UIButtonColor.State.Disabled, find<UIButton>("BtnNext").state);
        run("tap BtnNext", "tap BtnPrev");
        Assert.Equal("11/12", label("LabelPage"));
        // Switching tabs and back to Tutorial restarts at page 1 with Next enabled again.
        run("tap BtnNext", "tap BtnStatsInfo", "tap BtnTutorial");
        Assert.Equal("1/12", label("LabelPage"));
        Assert.Equal(UIButtonColor.State.Normal, find<UIButton>("BtnNext").state);

        run("tap BtnTips", "wait 0.1");
        // The tips tab shows one tagged tip, and a random tip replaces it rather than adding
        // another.
        Assert.Single(GameObject.FindGameObjectsWithTag("tip"));
        run("tap BtnRandomTip");
        Assert.Single(GameObject.FindGameObjectsWithTag("tip"));
        run("tap BtnStatsInfo");
        Assert.True(active("StatsInfoPanel") && !active("TipsPanel"));

        // Escape closes the help popup but keeps the settings panel under it.
        run("key escape");
        Assert.Null(GameObject.Find("HelpPopup(Clone)"));
        Assert.True(active("PnlSetting"));
        run("tap BtnHelp", "tap HelpPopup(Clone)/BtnClose");
        Assert.Null(GameObject.Find("HelpPopup(Clone)"));
    }

    [Fact]
    public void Job10_PlayGamesSignInBoardsAndCloudSaveThenLoad()
    {
        // Sign-in happens on entering Main. Saving runs under German culture and loading under US
        // culture, so gems, rune levels and the reward date must come back unchanged whatever the
        // culture, and loading also writes the rune levels back to prefs.
        PlayGamesService.bSignedIn = false;
        start();
        Assert.True(PlayGamesService.bSignedIn);
        data.nDiamond = 77;
        data.listRuneLevel[5] = 3;
        data.mTimeReward = new DateTime(2026, 12, 14);
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        run("tap BtnSetting", "tap BtnCloudSave");
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        Assert.False(active("Loading"));
        data.nDiamond = 5;
        data.listRuneLevel[5] = 0;
        run("tap BtnCloudLoad");
        Assert.Equal(77, data.nDiamond);
        Assert.Equal(3, data.listRuneLevel[5]);
        Assert.Equal(new DateTime(2026, 12, 14), data.mTimeReward);
        Assert.Equal("3", PlayerPrefs.GetString("listRuneLevel").Split(',')[5]);
        Assert.False(active("Loading"));
    }

    [Fact]
    public void Job11_FacebookRateAndShare()
    {
        start();
        run("tap BtnSetting");
        // With no installed packages the social button opens the web page; listing the app's
        // package switches it to the app's own link scheme.
        withSetting("GAME_INSTALLED_PACKAGES", null, () =>
            Assert.Contains("OpenURL https://www.facebook.com/", captured("tap BtnFacebook")));
        withSetting("GAME_INSTALLED_PACKAGES", "com.example.other,com.facebook.katana", () =>
            Assert.Contains("OpenURL fb://page/", captured("tap BtnFacebook")));
        Assert.Contains("OpenURL market://details?id=com.example.lolrande", captured("tap BtnRate"));

        // Sharing saves exactly one PNG screenshot in the data path and passes its file URI with
        // the image type to the share activity.
        string strOut = captured("tap BtnShare", "wait 0.1");
        Assert.Contains("startActivity ShareTest", strOut);
        Assert.Contains("image/png", strOut);
        string[] arrShot = Directory.GetFiles(strDataPath, "*.png");
        Assert.Single(arrShot);
        Assert.Contains("file://" + arrShot[0], strOut);
    }

    [Fact]
    public void Job12_PromotedAppPaysOneSecondAfterInstall()
    {
        start();
        NativeAdsBtnMNG app = UnityEngine.Object.FindObjectOfType<NativeAdsBtnMNG>();
        // The promoted app shown is one of four, and its index selects its flag in listAppDown and
        // in appDown.
        int nApp = Array.IndexOf(new[] { "StellarFox", "ColorDash", "EzrealMirrorBattle", "MasterOfGrab" }, app.name);
        Assert.False(active(app.name + "/BtnOpen"));
        Assert.Contains("OpenURL market://details?id=com.example.", captured("tap " + app.name + "/BtnInstall"));
        // The reward of 200 gems arrives between 0.8 and 1.2 s after install, and the flag is
        // saved.
        run("wait 0.8");
        Assert.Equal(0, data.nDiamond);
        run("wait 0.4");
        Assert.Equal(200, data.nDiamond);
        Assert.True(data.listAppDown[nApp]);
        Assert.Equal("1", PlayerPrefs.GetString("appDown").Split(',')[nApp]);
        Assert.Equal("200", label("PnlAppReward/LabelGem"));

        // Once all four are installed, the app offers Open instead of Install, and opening it pays
        // nothing.
        for (int i = 0; i < 4; i++)
        {
            data.listAppDown[i] = true;
        }
        run("scene 1", "wait 0.1");
        app = UnityEngine.Object.FindObjectOfType<NativeAdsBtnMNG>();
        Assert.False(active(app.name + "/BtnInstall"));
        Assert.Contains("OpenURL market://", captured("tap " + app.name + "/BtnOpen", "wait 1.5"));
        Assert.Equal(200, data.nDiamond);
    }

    [Fact]
    public void Job13_StartGameOffersTheSavedRunAndTheContinueToggle()
    {
        // The continue toggle sets bContinue and saves 1 in GameContinueStart.
        PlayerPrefs.SetInt("LevelMax", 30);
        PlayerPrefs.SetString("tempData", "4!100!Normal!0!False");
        PlayerPrefs.SetInt("tempWave", 5);
        start();
        run("tap ToggleContinue", "wait 0.1");
        Assert.True(data.bContinue);
        Assert.Equal(1, PlayerPrefs.GetInt("GameContinueStart"));
        Assert.True(active("ContinueCheck"));

        // With a saved run in tempData, Start stays in Main and shows the load panel with its
        // wave; starting normally clears tempData, starting the saved run keeps it, and empty
        // tempData sends Start straight to scene 2.
        run("tap BtnStartGame");
        Assert.Equal("Wave : 4", label("PnlLoadTemp/LabelWave"));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        run("tap BtnStartNormal");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("", PlayerPrefs.GetString("tempData"));

        run("scene 1");
        PlayerPrefs.SetString("tempData", "4!100!Normal!0!False");
        run("tap BtnStartGame", "tap BtnStartTemp");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("4!100!Normal!0!False", PlayerPrefs.GetString("tempData"));

        run("scene 1");
        PlayerPrefs.SetString("tempData", "");
        run("tap BtnStartGame");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }
}
