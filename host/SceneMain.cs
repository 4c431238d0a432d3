// Scene 1 Main: the lobby. MainSceneMNG with its figures, notice icons and panels: start and the
// saved-run panel, the continue toggle, the champion, quest and rune panels (their builders are
// shared with scene 3 Over), daily reward, settings, promoted apps, loading and exit.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the lobby scene under one UI camera: build adds MainSceneMNG and fills its fields with
/// the start and continue controls, the panels, their side buttons and notice icons, popups, daily
/// reward, promoted apps, and the exit and loading panels. The public builders return what their
/// callers store, so another scene can reuse them. There are two kinds of button: tapButton makes
/// an object whose handler component takes the tap, and button wires a UIButton to a named method;
/// both add ButtonSound. Parts that other builders need, such as the no-upgrade popup passed to
/// runePanel, are built before them.
/// </summary>
public static class SceneMain
{
    /// <summary>
    /// Localization keys of the 12 runes. runePanel walks this array, so the three arrays below
    /// must be at least as long and in the same order.
    /// </summary>
    static readonly string[] arrRune = { "atkRune", "spdRune", "dfsRune", "criChanceRune", "criDmgRune", "penetRune", "lifeStealRune", "cooldownRune", "hpRune", "mpRune", "hpRegenRune", "mpRegenRune" };
    // Per rune as Champion.setStatFinal adds it: the bonus per level, its decimals, shown as %.
    static readonly float[] arrRuneTerm = { 1f, 0.005f, 0.1f, 0.1f, 0.5f, 0.1f, 0.5f, 0.1f, 1f, 0.5f, 1f, 0.5f };
    /// <summary>
    /// Example: rune 1 gets term 0.005 with 3 decimals and no percent sign, while rune 0 gets term
    /// 1 with 0 decimals, shown as percent.
    /// </summary>
    static readonly int[] arrRuneDecimal = { 0, 3, 1, 1, 1, 1, 1, 1, 0, 1, 0, 1 };
    static readonly bool[] arrRunePercent = { true, false, true, true, true, true, false, true, true, true, true, true };

    /// <summary>
    /// Quest labels by position; questPanel makes one quest per entry and gives positions 0, 6 and
    /// 7 their own clear goals.
    /// </summary>
    static readonly string[] arrQuest = { "Kill monsters", "Make attack items", "Make speed items", "Make critical items", "Make utility items", "Make defence items", "Reach a wave", "Watch ads" };

    public static void build()
    {
        GameObject goCamera = Build.obj("Camera");
        goCamera.AddComponent<UICamera>();
        MainSceneMNG main = Build.add<MainSceneMNG>("MainSceneMNG", goCamera);
        main.labelLevelMax = Build.label("LabelLevelMax", goCamera);

        // Continue controls: wave and gold labels and a toggle holding its check sprite as
        // goContinue.
        main.goSkipWave = Build.obj("SkipWave", goCamera);
        main.labelLevelContinue = Build.label("LabelLevelContinue", main.goSkipWave);
        main.labelGoldContinue = Build.label("LabelGoldContinue", main.goSkipWave);
        ToggleContinue toggle = tapButton<ToggleContinue>("ToggleContinue", main.goSkipWave);
        toggle.goContinue = Build.sprite("ContinueCheck", toggle.gameObject, "Check").gameObject;

        // The saved-run panel's wave label is handed to the main start button as labelLevel, so
        // that button owns a label living in another panel. The panel itself offers normal and
        // saved starts and a close button.
        main.goPnlLoadTemp = Build.panel("PnlLoadTemp", goCamera);
        UILabel labelWave = Build.label("LabelWave", main.goPnlLoadTemp);
        tapButton<BtnStartGame>("BtnStartNormal", main.goPnlLoadTemp).mType = BtnStartGame.Type.StartNormal;
        tapButton<BtnStartGame>("BtnStartTemp", main.goPnlLoadTemp).mType = BtnStartGame.Type.StartTemp;
        closeButton(main.goPnlLoadTemp);
        BtnStartGame start = tapButton<BtnStartGame>("BtnStartGame", goCamera);
        start.mType = BtnStartGame.Type.StartMain;
        start.labelLevel = labelWave;

        // Built first because runePanel takes it.
        main.goPnlNoUpgrade = popupNoUpgrade(goCamera);
        // With bMain true the champion panel is built inactive, and its stat sheet comes back
        // through goPnlChampStat.
        PnlSelectChamp pnlChamp = champPanel(goCamera, true, out main.goPnlChampStat);
        main.goPnlChampSelect = pnlChamp.gameObject;
        main.goPnlQuest = questPanel(goCamera);
        main.goPnlRuneUpgrade = runePanel(goCamera, main.goPnlNoUpgrade);
        main.goPnlSetting = settingPanel(goCamera);
        // Each side button opens its panel and returns its notice icon; the settings button has no
        // icon, so its null result is dropped.
        main.goIconChampion = sideButton("BtnChamp", goCamera, main.goPnlChampSelect, "IconChampion");
        main.goIconQuest = sideButton("BtnQuest", goCamera, main.goPnlQuest, "IconQuest");
        main.goIconUpgrade = sideButton("BtnRune", goCamera, main.goPnlRuneUpgrade, "IconUpgrade");
        sideButton("BtnSetting", goCamera, main.goPnlSetting, null);
        main.goPnlGetGem = popupGetGem(goCamera, out main.labelGetGemValue);
        main.goPnlUpgradeAd = popupUpgradeAd(goCamera, out main.spriteRuneUpgrade, out main.localizeRuneUpgrade);

        main.pnlDailyReward = Build.add<PnlDailyReward>("PnlDailyReward", goCamera, false);
        main.pnlDailyReward.labelReward = Build.label("LabelReward", main.pnlDailyReward.gameObject);
        main.pnlDailyReward.labelAdditional = Build.label("LabelAdditional", main.pnlDailyReward.gameObject);
        closeButton(main.pnlDailyReward.gameObject);

        nativeAds(goCamera);

        // The exit panel's yes button calls PnlMain.Quit, and no calls closePanel on the same
        // component.
        main.goPnlExit = Build.panel("PnlExit", goCamera);
        PnlMain pnlExit = main.goPnlExit.AddComponent<PnlMain>();
        Build.label("LabelExit", main.goPnlExit, "Quit the game?");
        button("BtnYes", main.goPnlExit, pnlExit, "Quit");
        button("BtnNo", main.goPnlExit, pnlExit, "closePanel");

        main.goLoading = Build.panel("Loading", goCamera);
        Build.label("LabelLoading", main.goLoading, "Loading...");
    }

    /// <summary>
    /// The champion panel (PnlSelectChamp) and its stat sheet (PnlChampInfoBase, made beside it
    /// under goParent). With bMain false (scene Over) the panel is built active so that its Awake
    /// hides it and its first opening sets it up.
    /// </summary>
    public static PnlSelectChamp champPanel(GameObject goParent, bool bMain, out GameObject goPnlInfo)
    {
        GameObject go = Build.panel("PnlSelectChamp", goParent, !bMain);
        go.AddComponent<PnlMain>();
        PnlSelectChamp pnl = go.AddComponent<PnlSelectChamp>();
        pnl.bMain = bMain;
        // The grid sits in a scroll view with its own UIPanel; UIScaleOnCenter gets 0.5 in x and y
        // and childsInvolved 1.
        pnl.mScroll = Build.add<UIScrollView>("ChampScroll", go);
        pnl.mScroll.gameObject.AddComponent<UIPanel>();
        pnl.mGrid = Build.add<UIGrid>("ChampGrid", pnl.mScroll.gameObject);
        UIScaleOnCenter scale = pnl.mGrid.gameObject.AddComponent<UIScaleOnCenter>();
        scale.scaleIncreaseBy = new Vector3(0.5f, 0.5f, 0f);
        scale.childsInvolved = 1;
        pnl.listChampSelect = new List<GameObject>();
        foreach (Champion champ in Assets.listChampion)
        {
            // Cells are placed by hand at cellWidth times their index, so with a cellWidth of 100
            // the third cell sits at x 200; each shows the champion's sprite by name.
            GameObject goCell = Build.obj("ChampCell" + pnl.listChampSelect.Count, pnl.mGrid.gameObject);
            goCell.transform.localPosition = new Vector3(pnl.mGrid.cellWidth * pnl.listChampSelect.Count, 0f, 0f);
            Build.sprite("ChampSprite", goCell, champ.name);
            pnl.listChampSelect.Add(goCell);
        }
        pnl.champName = Build.localized("LabelChampName", go, "teemo");
        pnl.labelGemHave = Build.label("LabelGemHave", go);

        // The buy button already has a sprite and sound from tapButton and gets a UIButton on top
        // here.
        BtnChampBuy buy = tapButton<BtnChampBuy>("BtnChampBuy", go);
        buy.mPnlChamp = pnl;
        buy.gameObject.AddComponent<UIButton>();
        pnl.goBtnBuy = buy.gameObject;
        pnl.labelBtnBuy = Build.label("LabelPrice", pnl.goBtnBuy);
        // Select calls PnlSelectChamp.selectChamp; the selected mark is a plain sprite kept as
        // goBtnSelected.
        pnl.goBtnSelect = button("BtnChampSelect", go, pnl, "selectChamp").gameObject;
        pnl.goBtnSelected = Build.sprite("ChampSelected", go, "Btn_Selected").gameObject;
        button("BtnChampAd", go, pnl, "watchAd");

        // The stat sheet is a sibling under goParent, not a child of the champion panel, and the
        // info button on the panel links the two.
        goPnlInfo = Build.panel("PnlChampInfoBase", goParent);
        PnlChampInfoBase info = goPnlInfo.AddComponent<PnlChampInfoBase>();
        BtnChampInfoBase btnInfo = tapButton<BtnChampInfoBase>("BtnChampInfoBase", go);
        btnInfo.mScroll = pnl;
        btnInfo.mPnl = info;
        info.labelAttack = Build.label("LabelAttack", goPnlInfo);
        info.labelAttackSpeed = Build.label("LabelAttackSpeed", goPnlInfo);
        info.labelDefence = Build.label("LabelDefence", goPnlInfo);
        info.labelCriticalRate = Build.label("LabelCriticalRate", goPnlInfo);
        info.labelCriticalDamage = Build.label("LabelCriticalDamage", goPnlInfo);
        info.labelPenetrate = Build.label("LabelPenetrate", goPnlInfo);
        info.labelVampiric = Build.label("LabelVampiric", goPnlInfo);
        info.labelCooltime = Build.label("LabelCooltime", goPnlInfo);
        info.labelHp = Build.label("LabelHp", goPnlInfo);
        info.labelMp = Build.label("LabelMp", goPnlInfo);
        info.labelHpRegen = Build.label("LabelHpRegen", goPnlInfo);
        info.labelMpRegen = Build.label("LabelMpRegen", goPnlInfo);
        info.labelBossDamage = Build.label("LabelBossDamage", goPnlInfo);
        info.labelAdditionalDamage = Build.label("LabelAdditionalDamage", goPnlInfo);
        info.labelSlow = Build.label("LabelSlow", goPnlInfo);
        info.labelDot = Build.label("LabelDot", goPnlInfo);
        info.labelSplash = Build.label("LabelSplash", goPnlInfo);
        info.labelReflect = Build.label("LabelReflect", goPnlInfo);
        info.labelInstantDeath = Build.label("LabelInstantDeath", goPnlInfo);
        info.labelNoDamage = Build.label("LabelNoDamage", goPnlInfo);
        info.labelCriticalMpRegen = Build.label("LabelCriticalMpRegen", goPnlInfo);

        // Two close buttons: the stat sheet closes through PnlChampInfoBase.closePnl, and the
        // champion panel through the PnlMain added when it was created.
        info.listSkill = skillButtons(goPnlInfo);
        button("BtnClose", goPnlInfo, info, "closePnl");
        button("BtnClose", go, go.GetComponent<PnlMain>(), "closePanel");
        return pnl;
    }

    /// <summary>
    /// QuestMNG on an object that stays active (the notice icons ask it), holding the quest panel
    /// with its 8 quests: 0 kills, 1-5 items of each type, 6 best wave, 7 ads. Returns the panel.
    /// </summary>
    public static GameObject questPanel(GameObject goParent)
    {
        // The panel is a child of the manager, so hiding the panel leaves the manager active.
        QuestMNG questMNG = Build.add<QuestMNG>("QuestMNG", goParent);
        GameObject go = Build.panel("PnlQuest", questMNG.gameObject);
        PnlMain pnl = go.AddComponent<PnlMain>();
        questMNG.listQuest = new List<Quest>();
        for (int i = 0; i < arrQuest.Length; i++)
        {
            Quest quest = Build.add<Quest>("Quest" + i, go);
            quest.nPosition = i;
            // Goals by position: 0 (matched through EventType.KillMonster) 100 to 10000, 6 10 to
            // 100, 7 1 to 50, and the rest 10 to 1000. Every quest gets the same four gem values.
            if (i == (int)QuestMNG.EventType.KillMonster)
            {
                quest.listClear = new List<int> { 100, 500, 2000, 10000 };
            }
            else if (i == 6)
            {
                quest.listClear = new List<int> { 10, 30, 50, 100 };
            }
            else if (i == 7)
            {
                quest.listClear = new List<int> { 1, 5, 20, 50 };
            }
            else
            {
                quest.listClear = new List<int> { 10, 50, 200, 1000 };
            }
            quest.listDiamond = new List<int> { 20, 50, 100, 300 };
            Build.label("LabelName", quest.gameObject, arrQuest[i]);
            quest.labelCount = Build.label("LabelCount", quest.gameObject);
            quest.labelReward = Build.localized("LabelReward", quest.gameObject, "");
            // The gem button calls Quest.getGem and is kept in mBtn.
            quest.mBtn = button("BtnGetGem", quest.gameObject, quest, "getGem");
            questMNG.listQuest.Add(quest);
        }
        button("BtnClose", go, pnl, "closePanel");
        return go;
    }

    /// <summary>
    /// RuneUIMNG on an object that stays active (the notice icon asks it; it shows the gems in
    /// LabelGem), holding the rune panel with 12 RuneUIButtons and the rune ad. Returns the panel.
    /// </summary>
    public static GameObject runePanel(GameObject goParent, GameObject goNoUpgrade)
    {
        // Two gem labels: labelDiamond2 sits on the manager's own object and labelDiamond inside
        // the panel.
        RuneUIMNG runeMNG = Build.add<RuneUIMNG>("RuneUIMNG", goParent);
        runeMNG.goNoUpgrade = goNoUpgrade;
        runeMNG.labelDiamond2 = Build.label("LabelGem", runeMNG.gameObject);
        GameObject go = Build.panel("PnlRune", runeMNG.gameObject);
        PnlMain pnl = go.AddComponent<PnlMain>();
        runeMNG.labelDiamond = Build.label("LabelGem", go);
        runeMNG.listRuneUIBtn = new List<RuneUIButton>();
        for (int i = 0; i < arrRune.Length; i++)
        {
            // Each rune copies its term, decimals and percent flag from the parallel arrays at its
            // index; its upgrade button calls upgradeRune and carries the price label.
            RuneUIButton rune = Build.add<RuneUIButton>("Rune" + i, go);
            rune.nPosition = i;
            rune.fTerm = arrRuneTerm[i];
            rune.nDecimal = arrRuneDecimal[i];
            rune.bPercent = arrRunePercent[i];
            Build.localized("LabelName", rune.gameObject, arrRune[i]);
            rune.labelValue = Build.label("LabelValue", rune.gameObject);
            rune.btnUpgrade = button("BtnUpgrade", rune.gameObject, rune, "upgradeRune");
            rune.labelPrice = Build.label("LabelPrice", rune.btnUpgrade.gameObject);
            runeMNG.listRuneUIBtn.Add(rune);
        }
        button("BtnRuneAd", go, runeMNG, "watchAd");
        button("BtnClose", go, pnl, "closePanel");
        return go;
    }

    /// <summary>The popup showing gems won by an ad (MainSceneMNG/OverMNG.getGem).</summary>
    public static GameObject popupGetGem(GameObject goParent, out UILabel labelGem)
    {
        GameObject go = Build.panel("PnlGetGem", goParent);
        labelGem = Build.label("LabelGem", go);
        closeButton(go);
        return go;
    }

    /// <summary>The popup showing the rune an ad upgraded (upgradeAd).</summary>
    public static GameObject popupUpgradeAd(GameObject goParent, out UISprite spriteRune, out UILocalize localizeRune)
    {
        GameObject go = Build.panel("PnlUpgradeAd", goParent);
        spriteRune = Build.sprite("SpriteRune", go);
        // The rune label starts with an empty key, and only its UILocalize is handed out.
        localizeRune = Build.localized("LabelRune", go, "").GetComponent<UILocalize>();
        closeButton(go);
        return go;
    }

    /// <summary>The popup saying every rune is at level 100 (RuneUIMNG.watchAd).</summary>
    public static GameObject popupNoUpgrade(GameObject goParent)
    {
        GameObject go = Build.panel("PnlNoUpgrade", goParent);
        Build.label("LabelNoUpgrade", go, "Every rune is at its maximum level.");
        closeButton(go);
        return go;
    }

    static GameObject settingPanel(GameObject goParent)
    {
        GameObject go = Build.panel("PnlSetting", goParent);
        PnlMain pnl = go.AddComponent<PnlMain>();
        // The sound button gets paired on/off labels and sprites; the two cloud buttons differ
        // only by bSave, and the rest call named methods on their own components.
        SoundOnOffBtn sound = button<SoundOnOffBtn>("BtnSound", go, "SoundSetting");
        sound.labelOn = Build.label("LabelOn", sound.gameObject, "Sound ON");
        sound.labelOff = Build.label("LabelOff", sound.gameObject, "Sound OFF");
        sound.spriteOn = Build.sprite("SpriteOn", sound.gameObject, "Sound_On");
        sound.spriteOff = Build.sprite("SpriteOff", sound.gameObject, "Sound_Off");
        tapButton<BtnCloud>("BtnCloudSave", go).bSave = true;
        tapButton<BtnCloud>("BtnCloudLoad", go).bSave = false;
        button<GPGSBtn>("BtnLeaderBoard", go, "openLeaderBoard");
        button<GPGSBtn>("BtnAchievement", go, "openAchievement");
        button<BtnLink>("BtnFacebook", go, "Facebook");
        button<BtnLink>("BtnRate", go, "Rate");
        button<Share>("BtnShare", go, "ButtonShare");
        button<PausePopupViewHelp>("BtnHelp", go, "openPopup").helpPopup = Assets.prefabHelpPopup;
        button("BtnClose", go, pnl, "closePanel");
        return go;
    }

    /// <summary>
    /// NativeAdMNG showing one of the four promoted apps, each a NativeAdsBtnMNG named after its
    /// app with its install and open buttons, and the reward popup they share.
    /// </summary>
    static void nativeAds(GameObject goParent)
    {
        NativeAdMNG native = Build.add<NativeAdMNG>("NativeAdMNG", goParent);
        // One reward popup and one gem label are shared by all four apps.
        GameObject goReward = Build.panel("PnlAppReward", goParent);
        UILabel labelGem = Build.label("LabelGem", goReward);
        closeButton(goReward);
        GameObject goPre;
        GameObject goAfter;
        // The out objects are reused across calls. Each pair goes into that app's own fields, and
        // the app object into the matching NativeAdMNG field, before the next call overwrites
        // them.
        NativeAdsBtnMNG app = promotedApp("StellarFox", native, goReward, labelGem, out goPre, out goAfter);
        app.StellarFoxPreInstalled = goPre;
        app.StellarFoxAfterInstalled = goAfter;
        native.StellarFox = app.gameObject;
        app = promotedApp("ColorDash", native, goReward, labelGem, out goPre, out goAfter);
        app.ColorDashPreInstalled = goPre;
        app.ColorDashAfterInstalled = goAfter;
        native.ColorDash = app.gameObject;
        app = promotedApp("EzrealMirrorBattle", native, goReward, labelGem, out goPre, out goAfter);
        app.EzrealPreInstalled = goPre;
        app.EzrealAfterInstalled = goAfter;
        native.Ezreal = app.gameObject;
        app = promotedApp("MasterOfGrab", native, goReward, labelGem, out goPre, out goAfter);
        app.GrabPreInstalled = goPre;
        app.GrabAfterInstalled = goAfter;
        native.Grab = app.gameObject;
    }

    static NativeAdsBtnMNG promotedApp(string strName, NativeAdMNG native, GameObject goReward, UILabel labelGem, out GameObject goPre, out GameObject goAfter)
    {
        // Install calls PreInstalledBtnClick and open calls AfterInstalledBtnClick on the app's
        // own component.
        NativeAdsBtnMNG app = Build.add<NativeAdsBtnMNG>(strName, native.gameObject);
        app.nativeMNG = native;
        app.RewardPopup = goReward;
        app.rewardGemLabel = labelGem;
        goPre = button("BtnInstall", app.gameObject, app, "PreInstalledBtnClick").gameObject;
        goAfter = button("BtnOpen", app.gameObject, app, "AfterInstalledBtnClick").gameObject;
        return app;
    }

    /// <summary>The skill description with the two skill buttons that open it; returns the buttons.</summary>
    public static List<BtnSkillUI> skillButtons(GameObject goParent)
    {
        // Both buttons share one description, whose labels are listed as name, MP, cooldown and
        // description.
        SkillDescription description = Build.add<SkillDescription>("SkillDescription", goParent, false);
        description.listLabel = new List<UILabel>
        {
            Build.localized("LabelSkillName", description.gameObject, ""),
            Build.label("LabelSkillMp", description.gameObject),
            Build.label("LabelSkillCooltime", description.gameObject),
            Build.localized("LabelSkillDesc", description.gameObject, ""),
        };
        List<BtnSkillUI> listSkill = new List<BtnSkillUI>();
        // The buttons hold positions 0 and 1 and keep their own UISprite.
        for (int i = 0; i < 2; i++)
        {
            BtnSkillUI skill = tapButton<BtnSkillUI>("BtnSkillUI" + i, goParent);
            skill.description = description;
            skill.mSprite = skill.GetComponent<UISprite>();
            skill.nPosition = i;
            listSkill.Add(skill);
        }
        return listSkill;
    }

    /// <summary>A side button opening a lobby panel, with its notice icon; returns the icon.</summary>
    public static GameObject sideButton(string strName, GameObject goParent, GameObject goPanel, string strIcon)
    {
        // The panel must carry a PnlMain, as every panel passed in here does; the result is null
        // when strIcon is null.
        BtnPanelOpen open = tapButton<BtnPanelOpen>(strName, goParent);
        open.mPanel = goPanel.GetComponent<PnlMain>();
        return strIcon == null ? null : Build.sprite(strIcon, open.gameObject, "Icon_Notice").gameObject;
    }

    static void closeButton(GameObject goPanel)
    {
        // Each close button is told which panel it closes.
        tapButton<BtnClosePnl>("BtnClose", goPanel).goPnl = goPanel;
    }

    /// <summary>A tappable sprite with handler T (its OnClick) and the click sound.</summary>
    static T tapButton<T>(string strName, GameObject goParent) where T : Component
    {
        // Always uses the default sprite and adds ButtonSound but no UIButton.
        T handler = Build.tappable<T>(strName, goParent);
        handler.gameObject.AddComponent<UISprite>().spriteName = "Btn_Basic_Default";
        handler.gameObject.AddComponent<ButtonSound>();
        return handler;
    }

    static UIButton button(string strName, GameObject goParent, MonoBehaviour target, string strMethod)
    {
        // Wires the UIButton to strMethod on target and adds the click sound.
        UIButton btn = Build.button(strName, goParent, target, strMethod);
        btn.gameObject.AddComponent<ButtonSound>();
        return btn;
    }

    public static T button<T>(string strName, GameObject goParent, string strMethod) where T : MonoBehaviour
    {
        // Public variant for handler types whose own strMethod answers the button.
        T handler = Build.button<T>(strName, goParent, strMethod);
        handler.gameObject.AddComponent<ButtonSound>();
        return handler;
    }
}
