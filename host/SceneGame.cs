// Scene 2 Game: GameMNG and all it names (21 places, final slots, upgrades, missions, the side
// panels, speed, pause, defeat and clear panels, labels), ResourceMNG, CombinationMNG, ChampionMNG
// with its two skill buttons, and the UI camera.
using System.Collections.Generic;
using UnityEngine;
using TypeUpgrade = BtnUpgrade.TypeUpgrade;

/// <summary>
/// Builds the in-game scene's objects and wires their references in one pass. build makes the UI
/// camera, instantiates the three manager prefabs and adds GameMNG, then calls hud, board, bottom
/// and panels, and each of these fills GameMNG fields and sub-panels under the camera. The order
/// matters: panels reads game.btnMakeCombination, which bottom creates, and its side buttons need
/// the panels that are built just before them. There are two kinds of button: Build.button wires a
/// UIButton to a named method on a target, while tap&lt;T&gt; makes an object whose own component T
/// handles the tap. The final slots, dictionary lists, missions and RP items are built from the
/// Assets lists and item names.
/// </summary>
public static class SceneGame
{
    /// <summary>
    /// Board size: board() lays the places out 7 per row, so 21 places give exactly three rows.
    /// </summary>
    public const int nPlaces = 21;

    /// <summary>
    /// Sprite suffixes for the champion portraits; hud builds one image per name as
    /// Img_&lt;name&gt;, all hidden at first, and listChampImage keeps this order.
    /// </summary>
    static readonly string[] arrChampion = { "Teemo", "Ezreal", "Heimerdinger", "Kogmaw" };
    /// <summary>
    /// Items sold in the RP shop's items tab; each name is resolved through Assets.item and gets
    /// both a buy button and an info button.
    /// </summary>
    static readonly string[] arrRpItem = { "Longsword", "Scope", "Boots", "Amulet", "Armor" };

    public static void build()
    {
        // All UI built below hangs under this camera object, and GameMNG keeps it as goCameraUI.
        GameObject goUI = Build.obj("Camera");
        goUI.AddComponent<UICamera>();
        // Instantiate gives clones a (Clone) suffix; renaming them restores the plain manager
        // names.
        Object.Instantiate(Assets.resourceMNG).name = "ResourceMNG";
        Object.Instantiate(Assets.combinationMNG).name = "CombinationMNG";
        // Kept in a local because hud has to fill its skill-button list.
        ChampionMNG championMNG = Object.Instantiate(Assets.championMNG);
        championMNG.name = "ChampionMNG";

        GameMNG game = Build.add<GameMNG>("GameMNG");
        game.goCameraUI = goUI;
        game.goPrefabNumberDamage = Assets.prefabNumberDamage;
        game.goPrefabMissionInfo = Assets.prefabMissionInfo;
        game.prefabPopupRpGold = Assets.prefabPopupRpGold;
        game.mClipGetItem = Assets.clipGetItem;
        game.mClipGetItemCombine = Assets.clipGetItemCombine;
        game.mClipGetItemFinal = Assets.clipGetItemFinal;
        // PnlMNG must exist before panels(), which reaches it through game.pnlMNG.
        game.pnlMNG = Build.add<PnlMNG>("PnlMNG", goUI);

        // The order matters: bottom sets game.btnMakeCombination, which panels hands to the
        // item-info panel, so bottom has to run before panels.
        hud(game, goUI, championMNG);
        board(game, goUI);
        bottom(game, goUI);
        panels(game, goUI);
        // A test manager with its own label and a button calling its save method.
        TestMNG test = Build.add<TestMNG>("TestMNG", goUI);
        test.labelTest = Build.label("LabelTest", test.gameObject);
        Build.button("BtnTestSave", test.gameObject, test, "save");
    }

    /// <summary>Gold, gems, wave and monster counts, HP and MP, countdown, enemy info, random, speed and skills.</summary>
    static void hud(GameMNG game, GameObject goUI, ChampionMNG championMNG)
    {
        game.labelGold = Build.label("LabelGold", goUI);
        game.labelGem = Build.label("LabelGem", goUI);
        game.labelCurrentWaveCount = Build.label("LabelWave", goUI);
        game.labelCurrentMonsterCount = Build.label("LabelMonsterCount", goUI);
        game.labelHp = Build.label("LabelHp", goUI);
        game.spriteHp = Build.sprite("SpriteHp", goUI, "Bar_Hp");
        game.labelMp = Build.label("LabelMp", goUI);
        game.spriteMp = Build.sprite("SpriteMp", goUI, "Bar_Mp");
        game.goTimeLeft = Build.obj("TimeLeft", goUI);
        game.labelTimeLeft = Build.label("LabelTimeLeft", game.goTimeLeft);
        game.goWaveStart = Build.panel("WaveStart", goUI);
        // The wave-start banner gets a TimerActiveFalse with fTick 2; the gem popup and the
        // final-slot effects get the same component with their own ticks.
        game.goWaveStart.AddComponent<TimerActiveFalse>().fTick = 2f;
        game.labelWaveStart = Build.label("LabelWaveStart", game.goWaveStart);
        game.goEnemyInfo = Build.obj("EnemyInfo", goUI);
        game.labelEnemyInfo = Build.label("LabelEnemyInfo", game.goEnemyInfo);
        game.listChampImage = new List<GameObject>();
        // Each portrait is added and then hidden through the last list index, so listChampImage
        // stays in arrChampion order.
        foreach (string strChampion in arrChampion)
        {
            game.listChampImage.Add(Build.sprite("Img" + strChampion, goUI, "Img_" + strChampion).gameObject);
            game.listChampImage[game.listChampImage.Count - 1].SetActive(false);
        }

        // The random button holds GameMNG itself, and its price label is made its child.
        BtnGetRandom random = Build.button<BtnGetRandom>("BtnGetRandom", goUI, "getRandom");
        random.game = game;
        game.labelRandomPrice = Build.label("LabelRandomPrice", random.gameObject);

        game.btnSpeed = Build.button<BtnSpeed>("BtnSpeed", goUI, "click");
        // Speed starts at 1, matching the x1 text of its label.
        game.btnSpeed.nSpeed = 1;
        game.btnSpeed.label = Build.label("LabelSpeed", game.btnSpeed.gameObject, "x1");
        game.btnSpeed.labelTimeLeft = Build.label("LabelSpeedTime", game.btnSpeed.gameObject);

        championMNG.listBtnSkill = new List<BtnSkill>();
        game.listSkillBtnSprite = new List<UISprite>();
        // Two skill buttons, indices 0 and 1. Each goes into ChampionMNG's list and, as its
        // UISprite, into GameMNG's list, so both lists share one order.
        for (int i = 0; i < 2; i++)
        {
            // Built with an empty sprite name instead of tap's default sprite.
            BtnSkill skill = tap<BtnSkill>("BtnSkill" + i, goUI, "");
            skill.nSkill = i;
            skill.spriteCooltime = Build.sprite("Cooltime", skill.gameObject, "Img_Cooltime");
            skill.labelCooltime = Build.label("LabelCooltime", skill.gameObject);
            championMNG.listBtnSkill.Add(skill);
            game.listSkillBtnSprite.Add(skill.GetComponent<UISprite>());
        }
    }

    /// <summary>The 21 places of the board and a final slot per final (tier 6) item.</summary>
    static void board(GameMNG game, GameObject goUI)
    {
        GameObject goBoard = Build.obj("Board", goUI);
        game.listPlace = new List<Place>();
        // Places are numbered 0 to 20 row by row. x is (i % 7) * 0.6 - 1.8 and y is -0.6 * (i / 7)
        // - 0.5 with integer division, so place 0 sits at (-1.8, -0.5) and place 9 at (-0.6, -1.1)
        // in the second row.
        for (int i = 0; i < nPlaces; i++)
        {
            Place place = Build.add<Place>("Place" + i, goBoard);
            place.nPosition = i;
            place.transform.localPosition = new Vector3(i % 7 * 0.6f - 1.8f, -0.6f * (i / 7) - 0.5f, 0f);
            game.listPlace.Add(place);
        }

        // One slot per item in Assets.listFinalItem. Each slot is named by the slot count before
        // it is added (FinalSlot0, FinalSlot1, ...), linked to its item as itemOrg, and gets an
        // effect child with a TimerActiveFalse of fTick 1.
        game.finalMNG = Build.add<FinalTierMNG>("FinalTier", goUI);
        foreach (Item item in Assets.listFinalItem)
        {
            FinalSlot slot = tap<FinalSlot>("FinalSlot" + game.finalMNG.listFinalSlot.Count, game.finalMNG.gameObject, "Img_FinalSlot");
            slot.itemOrg = item;
            slot.spriteItem = Build.sprite("SpriteItem", slot.gameObject, item.spriteName);
            slot.labelItem = Build.label("LabelCount", slot.gameObject, "X0");
            slot.goEffect = Build.panel("Effect", slot.gameObject);
            slot.goEffect.AddComponent<TimerActiveFalse>().fTick = 1f;
            game.finalMNG.listFinalSlot.Add(slot);
        }
    }

    /// <summary>The two bottom tabs: combination (drop zones, result, item select) and upgrades.</summary>
    static void bottom(GameMNG game, GameObject goUI)
    {
        // The combination panel is built with true and the upgrade panel without it, so
        // combination is the tab shown first.
        GameObject goCombine = Build.panel("PnlCombination", goUI, true);
        GameObject goUpgrade = Build.panel("PnlUpgrade", goUI);
        // Each tab opens its own panel, closes the other one and holds the other tab's button, so
        // the two tabs are set up as mirror images of each other.
        BtnInGame tabCombine = Build.button<BtnInGame>("BtnTabCombination", goUI, "click");
        BtnInGame tabUpgrade = Build.button<BtnInGame>("BtnTabUpgrade", goUI, "click");
        tabCombine.mType = BtnInGame.BtnType.Combination;
        tabCombine.goOpen = goCombine;
        tabCombine.goClose = goUpgrade;
        tabCombine.btnOther = tabUpgrade.gameObject;
        tabUpgrade.mType = BtnInGame.BtnType.Upgrade;
        tabUpgrade.goOpen = goUpgrade;
        tabUpgrade.goClose = goCombine;
        tabUpgrade.btnOther = tabCombine.gameObject;

        // The make button owns the result slot and the three drop zones, and each zone points back
        // at it through btnCombine.
        BtnMakeCombination make = Build.button<BtnMakeCombination>("BtnMakeCombination", goCombine, "onClick");
        make.mResult = Build.add<ResultItem>("ResultItem", goCombine);
        make.listDropZone = new List<DropZone>();
        for (int i = 0; i < 3; i++)
        {
            DropZone zone = Build.button<DropZone>("DropZone" + i, goCombine, "click");
            zone.btnCombine = make;
            make.listDropZone.Add(zone);
        }
        game.btnMakeCombination = make;

        // PnlNone and PnlItemSelect both sit in the combination panel, and the deselect button
        // receives both objects.
        game.pnlNone = Build.obj("PnlNone", goCombine);
        PnlItemSelect select = Build.add<PnlItemSelect>("PnlItemSelect", goCombine, false);
        select.pnlScroll = Build.add<UIPanel>("Scroll", select.gameObject).gameObject;
        select.gridItemMenu = Build.add<UIGrid>("Grid", select.pnlScroll).gameObject;
        // The item-menu prefab is read from the ResourceMNG asset, not from the copy instantiated
        // in build.
        select.prefabItemMenu = Assets.resourceMNG.prefabItemMenu;
        select.prefabItemSprite = Assets.prefabItemSprite;
        BtnDeselectItem deselect = Build.button<BtnDeselectItem>("BtnDeselectItem", select.gameObject, "onClick");
        deselect.pnlNone = game.pnlNone;
        deselect.pnlItem = select.gameObject;

        UpgradeMNG upgrade = goUpgrade.AddComponent<UpgradeMNG>();
        upgrade.listBtn = new List<BtnUpgrade>();
        // Level labels are stored by (int)type and then copied to named fields by index 0 to 9.
        // This assumes the values from AttackType to Splash are 0 to 9, consecutive and in the
        // order of the assignments below.
        UILabel[] arrLevel = new UILabel[10];
        for (TypeUpgrade type = TypeUpgrade.AttackType; type <= TypeUpgrade.Splash; type++)
        {
            BtnUpgrade btn = tap<BtnUpgrade>("BtnUpgrade" + type, goUpgrade, "Btn_Upgrade");
            btn.mType = type;
            // Upgrade types up to DefType start at price 20 with gap 10, and later ones at 30 with
            // gap 15; nPrice starts equal to nPriceOrg.
            btn.nPriceOrg = type <= TypeUpgrade.DefType ? 20 : 30;
            btn.nGap = type <= TypeUpgrade.DefType ? 10 : 15;
            btn.nPrice = btn.nPriceOrg;
            btn.labelPrice = Build.label("LabelPrice", btn.gameObject);
            arrLevel[(int)type] = Build.label("LabelLevel", btn.gameObject);
            upgrade.listBtn.Add(btn);
        }
        upgrade.labelLevelAttack = arrLevel[0];
        upgrade.labelLevelCri = arrLevel[1];
        upgrade.labelLevelSpeed = arrLevel[2];
        upgrade.labelLevelUtil = arrLevel[3];
        upgrade.labelLevelDef = arrLevel[4];
        upgrade.labelLevelMpRegen = arrLevel[5];
        upgrade.labelLevelGold = arrLevel[6];
        upgrade.labelLevelSlow = arrLevel[7];
        upgrade.labelLevelAdditional = arrLevel[8];
        upgrade.labelLevelSplash = arrLevel[9];
        game.upgradeMNG = upgrade;
    }

    /// <summary>PnlMNG's panels and side buttons, and the pause, speed, defeat, clear and continue panels.</summary>
    static void panels(GameMNG game, GameObject goUI)
    {
        // itemInfo receives the bottom make button as btnCombineBottom, and GameMNG and PnlMNG
        // share the same PnlItemInfo.
        PnlMNG pnl = game.pnlMNG;
        pnl.pnlItemInfo = itemInfo(goUI, game.btnMakeCombination);
        game.pnlItemInfo = pnl.pnlItemInfo;
        pnl.pnlChampionInfo = championInfo(goUI, pnl);
        pnl.pnlItemDic = itemDic(goUI, pnl);
        pnl.pnlMission = mission(game, goUI, pnl);
        pnl.pnlRpShop = rpShop(game, goUI, pnl);
        // The ad-gift panel's close button calls PnlMNG.closePnl with the panel's object as its
        // argument.
        pnl.pnlAdGift = Build.add<PnlAdGift>("PnlAdGift", goUI, false);
        pnl.pnlAdGift.labelRandomValue = Build.label("LabelRandomValue", pnl.pnlAdGift.gameObject);
        Build.button("BtnWatchAd", pnl.pnlAdGift.gameObject, pnl.pnlAdGift, "watchAd");
        Build.button("BtnClose", pnl.pnlAdGift.gameObject, pnl, "closePnl", pnl.pnlAdGift.gameObject);

        // Side buttons are built after the panels because each one is given the panel object it
        // opens; the RP alarm sprite is a child of the RP shop side button.
        pnl.btnSideDic = side("BtnSideDic", goUI, pnl, pnl.pnlItemDic.gameObject);
        pnl.btnSideChamp = side("BtnSideChamp", goUI, pnl, pnl.pnlChampionInfo.gameObject);
        pnl.btnSideMission = side("BtnSideMission", goUI, pnl, pnl.pnlMission.gameObject);
        pnl.btnSideRpShop = side("BtnSideRpShop", goUI, pnl, pnl.pnlRpShop.gameObject);
        game.goAlarmRp = Build.sprite("AlarmRp", pnl.btnSideRpShop, "Img_Alarm").gameObject;

        pnl.goContinue = Build.panel("PnlContinue", goUI);
        // One localized label per defeat reason, keyed deathBy<reason>; listLabelDeathBy holds
        // them in the order Count, Hp, Time.
        pnl.listLabelDeathBy = new List<UILabel>();
        foreach (string strReason in new string[] { "Count", "Hp", "Time" })
        {
            pnl.listLabelDeathBy.Add(Build.localized("LabelDeathBy" + strReason, pnl.goContinue, "deathBy" + strReason));
        }
        // The four BtnContinue buttons differ only by mType. Only the gem one is kept, as
        // pnl.btnContinue, and the victory one sits in the clear panel instead.
        tap<BtnContinue>("BtnContinueAd", pnl.goContinue).mType = BtnContinue.Type.Ad;
        pnl.btnContinue = tap<BtnContinue>("BtnContinueGem", pnl.goContinue);
        pnl.btnContinue.mType = BtnContinue.Type.Gem;
        tap<BtnContinue>("BtnContinueResult", pnl.goContinue).mType = BtnContinue.Type.Result;
        game.goPnlClear = Build.panel("PnlClear", goUI);
        tap<BtnContinue>("BtnContinueVictory", game.goPnlClear).mType = BtnContinue.Type.Victory;

        pnl.goPnlSpeed = Build.panel("PnlSpeed", goUI);
        pnl.goPnlSpeed.AddComponent<PnlSpeedAd>().labelLastTimeValue = Build.label("LabelTimeValue", pnl.goPnlSpeed);
        // The speed panel's watch-ad button calls GameMNG.watchAd, not a method of PnlSpeedAd.
        Build.button("BtnWatchAd", pnl.goPnlSpeed, game, "watchAd");
        Build.button("BtnClose", pnl.goPnlSpeed, pnl, "closePnl", pnl.goPnlSpeed);

        // GameMNG keeps the PnlPause component while PnlMNG keeps its object; resume calls
        // GameMNG.resume.
        game.pnlPause = Build.add<PnlPause>("PnlPause", goUI, false);
        pnl.goPnlPause = game.pnlPause.gameObject;
        Build.button("BtnResume", pnl.goPnlPause, game, "resume");
        game.mPopupHelp = Build.button<PausePopupViewHelp>("BtnHelp", pnl.goPnlPause, "openPopup");
        game.mPopupHelp.helpPopup = Assets.prefabHelpPopup;
        tap<BtnAbandonGame>("BtnAbandonGame", pnl.goPnlPause);

        pnl.goPnlGetGem = Build.panel("PnlGetGem", goUI);
        pnl.goPnlGetGem.AddComponent<TimerActiveFalse>().fTick = 2f;
        pnl.labelGetGemValue = Build.label("LabelGetGemValue", pnl.goPnlGetGem);

        // Two separate continue panels: one resumes saved temporary data and one continues the
        // game, each with its own tap button.
        game.goPnlContinueTempData = Build.panel("PnlContinueTemp", goUI);
        tap<BtnTempDataContinue>("BtnTempDataContinue", game.goPnlContinueTempData);
        game.goPnlContinue = Build.panel("PnlContinueGame", goUI);
        tap<BtnContinueGame>("BtnContinueGame", game.goPnlContinue);
    }

    /// <summary>
    /// Name, tier and type labels start with empty localization keys; then come one row per stat, 6
    /// "make" and 3 "made" shortcuts, and the combine, back, close and sell buttons.
    /// </summary>
    static PnlItemInfo itemInfo(GameObject goUI, BtnMakeCombination make)
    {
        PnlItemInfo info = Build.add<PnlItemInfo>("PnlItemInfo", goUI, false);
        GameObject go = info.gameObject;
        info.spriteItem = Build.sprite("SpriteItem", go);
        info.labelName = Build.localized("LabelName", go, "");
        info.labelTier = Build.localized("LabelTier", go, "");
        info.labelType = Build.localized("LabelType", go, "");
        // Each stat gets a row object, handed back through out so the panel can toggle the whole
        // row, plus a Value label inside it.
        info.labelAttack = row(go, "Attack", out info.goAttack);
        info.labelAttackSpeed = row(go, "AttackSpeed", out info.goAttackSpeed);
        info.labelDefence = row(go, "Defence", out info.goDefence);
        info.labelCriticalRate = row(go, "CriticalRate", out info.goCriticalRate);
        info.labelCriticalDamage = row(go, "CriticalDamage", out info.goCriticalDamage);
        info.labelPenetrate = row(go, "Penetrate", out info.goPenetrate);
        info.labelVampiric = row(go, "Vampiric", out info.goVampiric);
        info.labelSkillCooldown = row(go, "SkillCooldown", out info.goSkillCooldown);
        info.labelHP = row(go, "HP", out info.goHP);
        info.labelMP = row(go, "MP", out info.goMP);
        info.labelHpRegen = row(go, "HpRegen", out info.goHpRegen);
        info.labelMpRegen = row(go, "MpRegen", out info.goMpRegen);
        info.labelBossDamage = row(go, "BossDamage", out info.goBossDamage);
        info.labelSlow = row(go, "Slow", out info.goSlow);
        info.labelAdditionalAttack = row(go, "AdditionalAttack", out info.goAdditionalAttack);
        info.labelSplash = row(go, "Splash", out info.goSplash);
        info.labelReflect = row(go, "Reflect", out info.goReflect);
        info.labelDeath = row(go, "Death", out info.goDeath);
        info.labelNoDamage = row(go, "NoDamage", out info.goNoDamage);
        info.labelCriticalMpRegen = row(go, "CriticalMpRegen", out info.goCriticalMpRegen);
        info.labelDotDamage = row(go, "DotDamage", out info.goDotDamage);
        info.listMakeShortcut = shortcuts(go, "Make", 6);
        info.listMadeShortcut = shortcuts(go, "Made", 3);
        // Combine, back and close call PnlItemInfo methods by name; sell is a BtnSellItem with its
        // own click and sell clip.
        info.btnCombine = Build.button("BtnCombine", go, info, "doCombine");
        info.btnBack = Build.button("BtnBack", go, info, "moveBack");
        Build.button("BtnClose", go, info, "closePnl");
        info.btnSell = Build.button<BtnSellItem>("BtnSellItem", go, "click");
        info.btnSell.mClipSell = Assets.clipSell;
        info.labelPrice = Build.label("LabelPrice", info.btnSell.gameObject);
        info.btnCombineBottom = make;
        return info;
    }

    static UILabel row(GameObject goParent, string strStat, out GameObject goRow)
    {
        goRow = Build.obj("Row" + strStat, goParent);
        return Build.label("Value", goRow);
    }

    /// <summary>Item buttons of the info panel (what the item makes / is made of), each with an exclamation mark.</summary>
    static List<ItemInfoShortcut> shortcuts(GameObject goParent, string strName, int nCount)
    {
        // Shortcuts are named strName0 upward, and each exclamation sprite is built and then
        // hidden.
        List<ItemInfoShortcut> list = new List<ItemInfoShortcut>();
        for (int i = 0; i < nCount; i++)
        {
            ItemInfoShortcut shortcut = Build.button<ItemInfoShortcut>(strName + i, goParent, "click");
            shortcut.goExclamation = Build.sprite("Exclamation", shortcut.gameObject, "Img_Exclamation").gameObject;
            shortcut.goExclamation.SetActive(false);
            list.Add(shortcut);
        }
        return list;
    }

    /// <summary>
    /// One label per stat; the skill buttons and their description come from
    /// SceneMain.skillButtons, and close calls PnlMNG.closePnl with this panel.
    /// </summary>
    static PnlChampionInfo championInfo(GameObject goUI, PnlMNG pnl)
    {
        PnlChampionInfo info = Build.add<PnlChampionInfo>("PnlChampionInfo", goUI, false);
        GameObject go = info.gameObject;
        info.labelChampName = Build.localized("LabelChampName", go, "");
        info.labelAttack = Build.label("LabelAttack", go);
        info.labelAttackSpeed = Build.label("LabelAttackSpeed", go);
        info.labelDefence = Build.label("LabelDefence", go);
        info.labelCriticalRate = Build.label("LabelCriticalRate", go);
        info.labelCriticalDamage = Build.label("LabelCriticalDamage", go);
        info.labelPenetrate = Build.label("LabelPenetrate", go);
        info.labelVampiric = Build.label("LabelVampiric", go);
        info.labelSkillCooldown = Build.label("LabelSkillCooldown", go);
        info.labelHP = Build.label("LabelHpMax", go);
        info.labelMP = Build.label("LabelMpMax", go);
        info.labelHpRegen = Build.label("LabelHpRegen", go);
        info.labelMpRegen = Build.label("LabelMpRegen", go);
        info.labelBossDamage = Build.label("LabelBossDamage", go);
        info.labelSlow = Build.label("LabelSlow", go);
        // The additional-attack label is stored in labelAdditionalFiveSeconds.
        info.labelAdditionalFiveSeconds = Build.label("LabelAdditionalAttack", go);
        info.labelSplash = Build.label("LabelSplash", go);
        info.labelReflect = Build.label("LabelReflect", go);
        info.labelDeath = Build.label("LabelDeath", go);
        info.labelNoDamage = Build.label("LabelNoDamage", go);
        info.labelCriticalMpRegen = Build.label("LabelCriticalMpRegen", go);
        info.labelDotDamage = Build.label("LabelDotDamage", go);

        info.listSkill = SceneMain.skillButtons(go);
        Build.button("BtnClose", go, pnl, "closePnl", go);
        return info;
    }

    /// <summary>The dictionary: a tier button and a list of item buttons for each of the six tiers.</summary>
    static PnlItemDic itemDic(GameObject goUI, PnlMNG pnl)
    {
        PnlItemDic dic = Build.add<PnlItemDic>("PnlItemDic", goUI, false);
        dic.listBtn = new List<BtnDictionaryTier>();
        dic.listListview = new List<GameObject>();
        // The loop runs over tiers 1 to 6, but buttons store nTier - 1, so BtnDictionaryTier uses
        // 0 to 5 while the item filter uses Item.nTier 1 to 6. Tier 1 gets the selected sprite and
        // the only list built active.
        for (int nTier = 1; nTier <= 6; nTier++)
        {
            BtnDictionaryTier btn = tap<BtnDictionaryTier>("BtnDicTier" + nTier, dic.gameObject, nTier == 1 ? "Btn_Basic_Selected" : "Btn_Basic_Default");
            btn.pnlDic = dic;
            btn.nTier = nTier - 1;
            dic.listBtn.Add(btn);
            GameObject goList = Build.panel("ListTier" + nTier, dic.gameObject, nTier == 1);
            // FindAll runs at once, so capturing the loop variable nTier in the lambda sees the
            // current tier.
            foreach (Item item in Assets.listItem.FindAll(i => i.nTier == nTier))
            {
                // Each item button is named after its item, shows the item's sprite as both its
                // current and normal sprite, and calls clickDictionary.
                ItemInfoShortcut shortcut = Build.button<ItemInfoShortcut>(item.name, goList, "clickDictionary");
                shortcut.mItem = item;
                shortcut.GetComponent<UISprite>().spriteName = item.spriteName;
                shortcut.GetComponent<UIButton>().normalSprite = item.spriteName;
            }
            dic.listListview.Add(goList);
        }
        Build.button("BtnClose", dic.gameObject, pnl, "closePnl", dic.gameObject);
        return dic;
    }

    /// <summary>Missions of the types whose checks the code has: items owned, HP under, enemies over, full board.</summary>
    static PnlMission mission(GameMNG game, GameObject goUI, PnlMNG pnl)
    {
        PnlMission pnlMission = Build.add<PnlMission>("PnlMission", goUI, false);
        // MissionMNG lives on the mission panel object. Each mission() call appends to its list,
        // so missions are named Mission0 upward in call order.
        game.missionMNG = pnlMission.gameObject.AddComponent<MissionMNG>();
        game.missionMNG.listMission = new List<Mission>();
        mission(game.missionMNG, "missionLongsword", 3, Mission.Type.ItemList, 0, "Longsword");
        mission(game.missionMNG, "missionEveryType", 5, Mission.Type.ItemList, 0, "Sword", "Gloves", "Dagger", "Ring", "Shield");
        mission(game.missionMNG, "missionHpUnder", 5, Mission.Type.HpUnder, 30);
        mission(game.missionMNG, "missionEnemyCount", 5, Mission.Type.EnemyCount, 30);
        mission(game.missionMNG, "missionFullSlot", 5, Mission.Type.FullSlot, 0);
        // A hidden mission shows no name or clear mark until its popup names it.
        Mission hidden = mission(game.missionMNG, "missionTwoSunblades", 30, Mission.Type.ItemList, 0, "Sunblade", "Sunblade");
        // The label's localize key and its text are both switched to missionHidden, so the real
        // mission name shows neither now nor when the label re-reads its key.
        hidden.bHidden = true;
        hidden.gameObject.AddComponent<MissionHidden>();
        hidden.transform.Find("LabelName").GetComponent<UILocalize>().key = "missionHidden";
        hidden.transform.Find("LabelName").GetComponent<UILabel>().text = Localization.Get("missionHidden");
        Build.button("BtnClose", pnlMission.gameObject, pnl, "closePnl", pnlMission.gameObject);
        return pnlMission;
    }

    /// <summary>
    /// Item names are mapped to Items through Assets.item, so missions without names get an empty
    /// list, and the two Sunblade names give a list holding that item twice. The reward shows as
    /// "RP &lt;n&gt;" and the clear mark starts at 30% alpha.
    /// </summary>
    static Mission mission(MissionMNG mng, string strKey, int nReward, Mission.Type mType, int nCount, params string[] arrItem)
    {
        Mission mission = Build.add<Mission>("Mission" + mng.listMission.Count, mng.gameObject);
        mission.strMissionName = strKey;
        mission.nReward = nReward;
        mission.mType = mType;
        mission.nCount = nCount;
        mission.listItemClear = new List<string>(arrItem).ConvertAll(Assets.item);
        Build.localized("LabelName", mission.gameObject, strKey);
        Build.label("LabelReward", mission.gameObject, "RP " + nReward);
        UISprite spriteClear = Build.sprite("Clear", mission.gameObject, "Img_Clear");
        spriteClear.color = new Color(1f, 1f, 1f, 0.3f);
        mission.goClear = spriteClear.gameObject;
        mng.listMission.Add(mission);
        return mission;
    }

    /// <summary>The RP shop: an items tab (buy and info per item) and an expendables tab (HP, MP, gold).</summary>
    static PnlRpShop rpShop(GameMNG game, GameObject goUI, PnlMNG pnl)
    {
        // The items panel is built active and the expendables panel is not. One category button is
        // made per panel, the first with the selected sprite, and their sprites are kept in
        // listBtnSprite.
        PnlRpShop shop = Build.add<PnlRpShop>("PnlRpShop", goUI, false);
        GameObject go = shop.gameObject;
        shop.labelRp = Build.label("LabelRp", go);
        shop.listPnl = new List<GameObject> { Build.panel("RpItems", go, true), Build.panel("RpExpendables", go) };
        shop.listBtnSprite = new List<UISprite>();
        for (int i = 0; i < shop.listPnl.Count; i++)
        {
            BtnRpShopCategory category = tap<BtnRpShopCategory>("BtnRpCategory" + i, go, i == 0 ? "Btn_Basic_Selected" : "Btn_Basic_Default");
            category.nIndex = i;
            category.mPnl = shop;
            shop.listBtnSprite.Add(category.GetComponent<UISprite>());
        }
        // The list must exist before any rpBuy call, because rpBuy appends every buy button, item
        // and expendable alike.
        game.listBtnRpBuy = new List<BtnRpBuy>();
        foreach (string strItem in arrRpItem)
        {
            // Item buys start at price 5 with gap 3, and each has an info button for the same item
            // beside it.
            BtnRpBuy buy = rpBuy<BtnRpBuy>("BtnRpBuy" + strItem, shop.listPnl[0], 5, 3, game);
            buy.mItem = Assets.item(strItem);
            tap<BtnRpInfo>("BtnRpInfo" + strItem, shop.listPnl[0]).mItem = buy.mItem;
        }
        // Expendables by nIndex: 0 HP and 1 MP at price 2 with gap 1, and 2 gold at price 3 with
        // gap 2.
        rpBuy<BtnRpBuyExpendable>("BtnRpHp", shop.listPnl[1], 2, 1, game).nIndex = 0;
        rpBuy<BtnRpBuyExpendable>("BtnRpMp", shop.listPnl[1], 2, 1, game).nIndex = 1;
        rpBuy<BtnRpBuyExpendable>("BtnRpGold", shop.listPnl[1], 3, 2, game).nIndex = 2;
        Build.button("BtnClose", go, pnl, "closePnl", go);
        return shop;
    }

    /// <summary>
    /// Generic over BtnRpBuy so expendables share it; price, gap and price label are set before the
    /// button is registered in game.listBtnRpBuy.
    /// </summary>
    static T rpBuy<T>(string strName, GameObject goParent, int nPrice, int nGap, GameMNG game) where T : BtnRpBuy
    {
        T buy = tap<T>(strName, goParent);
        buy.nPrice = nPrice;
        buy.nGap = nGap;
        buy.labelPrice = Build.label("LabelPrice", buy.gameObject);
        game.listBtnRpBuy.Add(buy);
        return buy;
    }

    /// <summary>A side button opening its panel through PnlMNG.opnePnl.</summary>
    static GameObject side(string strName, GameObject goUI, PnlMNG pnl, GameObject goPanel)
    {
        // The handler is named by a string, so it has to match PnlMNG's spelling, opnePnl,
        // exactly.
        UIButton button = Build.button(strName, goUI, pnl, "opnePnl", goPanel);
        button.normalSprite = "Btn_SideMenu_Default";
        return button.gameObject;
    }

    /// <summary>
    /// A tappable NGUI button whose own component T takes the tap (its OnClick); the sprite it
    /// shows first is its normal sprite.
    /// </summary>
    static T tap<T>(string strName, GameObject goParent, string strSprite = "Btn_Basic_Default") where T : Component
    {
        // Used with other sprite names for the skill, final-slot, dictionary-tier and RP-category
        // buttons.
        T target = Build.tappable<T>(strName, goParent);
        target.gameObject.AddComponent<UISprite>().spriteName = strSprite;
        target.gameObject.AddComponent<UIButton>();
        return target;
    }
}
