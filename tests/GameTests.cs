/*
 * Drives the Game scene through the host's text commands and checks gold, items, combining,
 * upgrades, skills, panels, play speed, defeat, victory and the saved run. Nearly every test
 * enters through start, which loads scene 0, stores the chosen champion, switches to scene 2 and
 * closes the first-play help with Escape. firstMonster and place then shape the first wave and the
 * board. Assertions read labels and the indented text tree that "show" returns, so expected
 * strings mirror object names, sprite names and label texts. Time passes only through "wait", and
 * champion or monster fields are set directly to keep fights predictable.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>Starts the Game scene after scene 0 with a champion and reads its screen.</summary>
public abstract class GameWorld : World
{
    /// <summary>Scene 0, then the Game with champion nChamp; Escape closes the first-play help.</summary>
    protected static GameMNG start(int nChamp = 0)
    {
        Player.loadScene(0);
        // The champion index is stored before the scene switch, so scene 2 is built with it; the
        // skill theory below passes 0 to 3.
        data.nChampSelect = nChamp;
        // Escape is needed because the help popup opens on entry and holds play speed at 0, as the
        // first test shows.
        run("scene 2", "key escape");
        return GameMNG.getInstance();
    }

    /// <summary>Waits for the first monster of wave 1 with the champion holding fire.</summary>
    protected static Monster firstMonster(GameMNG game, double fHp = 100000)
    {
        // Attack speed 0 keeps the champion from shooting, so the monster's HP changes only
        // through what the test itself does.
        game.mChampion.fAttackSpeed = 0;
        // 6.2 seconds outlasts the 6 s countdown shown on entry, so wave 1 has spawned at least
        // one monster when listMonster[0] is read.
        run("wait 6.2");
        Monster monster = game.listMonster[0];
        // Max HP is set as well as HP, so both read fHp and any damage shows up as fHP falling
        // below fHPMax.
        monster.fHPMax = fHp;
        monster.fHP = fHp;
        return monster;
    }

    /// <summary>Puts items in the first empty places as a resumed run does (Place.setItem by name).</summary>
    protected static void place(GameMNG game, params string[] arrName)
    {
        foreach (string strName in arrName)
        {
            // Each name goes to the lowest-indexed empty place, so the board needs at least as
            // many empty places as names, or Find leaves nothing to call setItem on.
            game.listPlace.Find(p => p.mItem == null).setItem(strName);
        }
        // Stats are recomputed once after all items are set, so tests that then read champion
        // attack or defence see the placed items.
        game.setChampionStat();
    }

    /// <summary>Whether a sound of the game's sound prefab is playing the refusal clip.</summary>
    protected static bool refused()
    {
        // Searches root objects for a clone of the hit-sound prefab whose clipLast is the disabled
        // clip; a single match counts as a refusal.
        return Player.roots().Exists(go => go.name == "AudioSourceHit(Clone)" && go.GetComponent<AudioSource>().clipLast == Assets.clipDisabled);
    }
}

/// <summary>Jobs 14-33: the Game scene played through the host's commands.</summary>
public class GameTests : GameWorld
{
    /// <summary>
    /// Enters through the start button instead of start(), so the help popup and the paused speed
    /// are checked before Escape; the wave banner is read 5.1 s after closing it.
    /// </summary>
    [Fact]
    public void NewRunOpensHelpThenWavesWalkTheLoopAndShoot()
    {
        Player.loadScene(0);
        run("wait 1.5", "tap BtnStartGame", "wait 2");
        GameMNG game = GameMNG.getInstance();
        Assert.Contains("HelpPopup(Clone)", run("show Camera"));
        Assert.Equal(0, GameMNG.fPlaySpeed);
        Assert.Equal("6s", label("LabelTimeLeft"));
        run("key escape", "wait 5.1");
        Assert.DoesNotContain("HelpPopup(Clone)", run("show Camera"));
        Assert.Equal("1 WAVE START!", label("LabelWaveStart"));
        Assert.Equal("Wave 1/300", label("LabelWave"));
        Assert.Equal("HP 20 / ATK 2 / DEF 2 / TYPE Normal", label("LabelEnemyInfo"));
        // With shooting and HP regeneration both off, the HP drop read at the end can come only
        // from monsters reaching the champion.
        game.mChampion.fAttackSpeed = 0;
        game.mChampion.fHpRegen = 0;
        run("wait 3");
        Assert.Equal("3/50", label("LabelMonsterCount"));
        Monster monster = game.listMonster[0];
        Assert.Equal("MonsterNormal(Clone)", monster.name);
        Assert.Equal((int)WaveData.Direction.Up, monster.nDirection);
        Assert.True(monster.transform.position.y < 1.5f);
        // Twelve more seconds let the first monsters complete their walk; 998 of 1000 HP is what
        // remains with regeneration off.
        run("wait 12");
        Assert.Equal("998/1000", label("LabelHp"));
    }

    [Fact]
    public void ShotsKillMonstersForGoldAndTheKillQuest()
    {
        // The champion fires from the start here; by 6.8 s one kill has landed, so quest counter 0
        // reads 1 and the field count is back to 0/50.
        GameMNG game = start();
        run("wait 6.8");
        Assert.Equal(17, game.nGold);
        Assert.Equal(1, data.listQuestCount[0]);
        Assert.Equal("0/50", label("LabelMonsterCount"));
    }

    [Fact]
    public void RandomItemCostsFifteenGoldAndAFullBoardRefuses()
    {
        // One draw with the starting gold leaves 0, so a run starts with exactly the 15 gold that
        // a tier-1 item costs.
        GameMNG game = start();
        run("tap BtnGetRandom");
        Item item = game.listPlace[0].mItem;
        Assert.Equal(0, game.nGold);
        Assert.Equal(1, item.nTier);
        Assert.Equal(15, item.nPrice);
        Assert.Contains(item.name, run("show Board"));
        // A single draw raises exactly one of quest counters 1 to 5 to 1.
        Assert.Single(data.listQuestCount.GetRange(1, 5).FindAll(n => n == 1));

        // Place 0 already holds the drawn item, so filling places 1 to nPlaces-1 with Rings leaves
        // no empty place.
        for (int i = 1; i < SceneGame.nPlaces; i++)
        {
            place(game, "Ring");
        }
        // Thirty gold covers a 15-gold draw, so the unchanged gold and the refusal sound come from
        // the full board, not from a lack of gold.
        game.nGold = 30;
        run("tap BtnGetRandom");
        Assert.Equal(30, game.nGold);
        Assert.True(refused());
    }

    [Fact]
    public void ItemInfoShowsStatsRecipesMarksAndHistoryAndCombines()
    {
        GameMNG game = start();
        place(game, "Sword", "Sword");
        run("tap Place0/Sword(Clone)");
        string strInfo = run("show PnlItemInfo");
        Assert.Contains("LabelName \"Sword\"", strInfo);
        Assert.Contains("LabelTier \"Bronze\"", strInfo);
        Assert.Contains("LabelType \"Attack\"", strInfo);
        // "show" prints children indented under their parent, so "+10" on the line under RowAttack
        // ties the value to attack; Exclamation appears under Make0 but not under Make1.
        Assert.Contains("RowAttack\n    Value \"+10\"", strInfo);
        Assert.DoesNotContain("RowDefence", strInfo);
        Assert.Contains("Make0 [itemLongsword]\n    Exclamation", strInfo);
        Assert.Contains("Make1 [itemScope]\n  Make2", strInfo);
        // Back starts disabled on the first item viewed and becomes enabled once a recipe has been
        // opened from it.
        Assert.Contains("BtnBack [Btn_Basic_Default] (disabled)", strInfo);

        run("tap PnlItemInfo/Make0");
        strInfo = run("show PnlItemInfo");
        Assert.Contains("LabelName \"Longsword\"", strInfo);
        // The Longsword's recipe view lists its two Sword ingredients, both marked, and an empty
        // third slot.
        Assert.Contains("Made0 [itemSword]\n    Exclamation", strInfo);
        Assert.Contains("Made1 [itemSword]\n    Exclamation", strInfo);
        Assert.Contains("Made2 [Img_EmptyItemSlot_Brown]", strInfo);
        Assert.DoesNotContain("BtnBack [Btn_Basic_Default] (disabled)", strInfo);
        Assert.DoesNotContain("BtnCombine [Btn_Basic_Default] (disabled)", strInfo);
        run("tap BtnBack");
        Assert.Contains("LabelName \"Sword\"", run("show PnlItemInfo"));

        // Combining two Swords puts the Longsword in place 0 at price 30, twice the 15 of a tier-1
        // item, and empties place 1.
        run("tap PnlItemInfo/Make0", "tap BtnCombine");
        Assert.Equal("Longsword", game.listPlace[0].getOrg().name);
        Assert.Equal(30, game.listPlace[0].mItem.nPrice);
        Assert.Null(game.listPlace[1].mItem);
        // Attack 75 is the 50 base, which the selling test reads after its Longsword is gone, plus
        // what the Longsword grants.
        Assert.Equal(75f, game.mChampion.nAttack);
    }

    [Fact]
    public void DraggingIntoDropZonesPreviewsAndCombines()
    {
        GameMNG game = start();
        place(game, "Dagger", "Shield", "Ring");
        // Dagger and Ring in two drop zones already preview Boots, so two ingredients suffice and
        // the Shield stays on the board.
        run("drag Place0/Dagger(Clone) DropZone0", "drag Place2/Ring(Clone) DropZone1");
        Assert.Contains("ResultItem\n    Boots(Clone)", run("show PnlCombination"));
        // The Dagger already sits in DropZone0, so dragging it again is refused and the host
        // answers that it is disabled.
        Assert.Equal("Dagger(Clone) is disabled", run("drag Place0/Dagger(Clone) DropZone2"));
        run("tap BtnMakeCombination");
        Assert.Equal("Boots", game.listPlace[0].getOrg().name);
        Assert.Equal(30, game.listPlace[0].mItem.nPrice);
        Assert.Null(game.listPlace[2].mItem);
        // After combining, the panel resets to empty drop zones and an empty result.
        Assert.Equal("PnlCombination\n  BtnMakeCombination [Btn_Basic_Default]\n  ResultItem\n  DropZone0 [Btn_Basic_Default]\n  DropZone1 [Btn_Basic_Default]\n  DropZone2 [Btn_Basic_Default]\n  PnlNone", run("show PnlCombination"));
    }

    [Fact]
    public void FinalItemsAreCountedInTheirSlotsAndAppliedPerCopy()
    {
        GameMNG game = start();
        place(game, "Dragonblade", "Sword", "Dragonblade", "Sword");
        // One Make0 tap opens the recipe, and two Combine taps use up both Dragonblade and Sword
        // pairs.
        run("tap Place0/Dragonblade(Clone)", "tap PnlItemInfo/Make0", "tap BtnCombine", "tap BtnCombine");
        // Final items leave the board for a final slot that counts copies. Attack 650 with two
        // copies becomes 670 after one attack level, 20 more, which the test name puts down to the
        // level applying per copy.
        Assert.Contains("LabelCount \"X2\"", run("show FinalSlot0"));
        Assert.Empty(game.listPlace.FindAll(p => p.mItem != null));
        Assert.Equal(650f, game.mChampion.nAttack);
        game.upgradeMNG.nLevelAttack = 1;
        game.setChampionStat();
        Assert.Equal(670f, game.mChampion.nAttack);
        run("tap FinalSlot0");
        Assert.Contains("LabelName \"Sunblade\"", run("show PnlItemInfo"));
    }

    [Fact]
    public void SellingPaysSeventyPercentOfThePrice()
    {
        // Gold is zeroed so the sale alone shows in it: the Longsword's price of 30 at 70% gives
        // the 21 on the sell button, and attack falls back to the 50 base.
        GameMNG game = start();
        place(game, "Longsword");
        game.nGold = 0;
        run("tap Place0/Longsword(Clone)");
        Assert.Equal("21", label("PnlItemInfo/BtnSellItem/LabelPrice"));
        run("tap BtnSellItem");
        Assert.Equal(21, game.nGold);
        Assert.Null(game.listPlace[0].mItem);
        Assert.Equal(50f, game.mChampion.nAttack);
    }

    [Fact]
    public void DictionaryListsTheItemsOfEachTier()
    {
        start();
        // The dictionary opens on tier 1; choosing tier 6 hides that list and marks its own button
        // as selected.
        run("tap BtnSideDic");
        Assert.True(active("PnlItemDic/ListTier1"));
        run("tap BtnDicTier6");
        string strDic = run("show PnlItemDic");
        Assert.DoesNotContain("ListTier1", strDic);
        Assert.Contains("BtnDicTier6 [Btn_Basic_Selected]", strDic);
        // An item opened from the dictionary shows its price, 90 for this tier-6 item, while its
        // sell button is disabled.
        run("tap ListTier6/Aegis");
        string strInfo = run("show PnlItemInfo");
        Assert.Contains("LabelTier \"Master\"", strInfo);
        Assert.Contains("BtnSellItem [Btn_Basic_Default] (disabled)\n    LabelPrice \"90\"", strInfo);
    }

    [Fact]
    public void UpgradesRaisePriceUpToTheirCapsWithTheirEffects()
    {
        GameMNG game = start();
        place(game, "Sword");
        game.nGold = 10000;
        // Two attack-type levels cost 20 then 30, and the next price shows 40, a 10-gold step;
        // attack is 50 base, plus 10 from the Sword, plus 2 per level.
        run("tap BtnTabUpgrade", "tap BtnUpgradeAttackType", "tap BtnUpgradeAttackType");
        Assert.Equal("BtnUpgradeAttackType [Btn_Upgrade]\n  LabelPrice \"40\"\n  LabelLevel \"Lv. 2\"", run("show BtnUpgradeAttackType"));
        Assert.Equal(10000 - 20 - 30, game.nGold);
        Assert.Equal(50f + 10 + 2 * 2, game.mChampion.nAttack);
        // 31 taps on a gold upgrade capped at level 30 make sure the extra tap is refused; at the
        // cap the label shows Max and the level label the 30% reached.
        for (int i = 0; i < 31; i++)
        {
            run("tap BtnUpgradeGetGold");
        }
        Assert.Equal(30, game.upgradeMNG.nLevelGold);
        Assert.Equal("BtnUpgradeGetGold [Btn_Upgrade] (disabled)\n  LabelPrice \"Max\"\n  LabelLevel \"30%\"", run("show BtnUpgradeGetGold"));
        Assert.Equal(UIButtonColor.State.Disabled, find<UIButton>("BtnUpgradeGetGold").state);
        run("tap BtnUpgradeMpRegen");
        // One MP-regen level adds 1 to the base regeneration of 10.
        Assert.Equal(10f + 1, game.mChampion.fMpRegen);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void EachChampionsSkillsSpendManaCoolDownAndHit(int nChamp)
    {
        // Runs once per champion: skill 0 spends its mana, hits the monster holding fire, shows
        // its cooldown and refuses a second cast; skill 1 is then cast with full mana and HP
        // restored.
        GameMNG game = start(nChamp);
        Champion champ = game.mChampion;
        Monster monster = firstMonster(game);
        float fMp = champ.fMP;
        run("tap BtnSkill0");
        // The upper bound adds 1 to allow for mana regenerated between the tap and the read.
        Assert.InRange(champ.fMP, fMp - champ.mpSkill[0], fMp - champ.mpSkill[0] + 1);
        run("wait 2.5");
        Assert.True(monster.fHP < monster.fHPMax);
        // The label is the integer part of getSkillCooltime(0) plus one, so for example 2.6 shows
        // "3".
        Assert.Equal(((int)(champ.getSkillCooltime(0)) + 1).ToString(), label("BtnSkill0/LabelCooltime"));
        fMp = champ.fMP;
        run("tap BtnSkill0");
        Assert.True(refused());
        // The tap during cooldown is refused and costs nothing beyond the regeneration tolerance.
        Assert.InRange(champ.fMP, fMp, fMp + 1);

        champ.fMP = champ.fMpMax;
        monster.fHP = monster.fHPMax;
        run("tap BtnSkill1");
        Assert.InRange(champ.fMP, champ.fMpMax - champ.mpSkill[1], champ.fMpMax - champ.mpSkill[1] + 1);
        string[] arrEffect = { "Mushroom(Clone)", "EzrealSpin(Clone)", "HeimerdingerTurret(Clone)", "KogmawStrike(Clone)" };
        // The array maps each champion index to its skill-1 effect's clone name; champions 0 and 2
        // spawn four such objects, champions 1 and 3 one.
        Assert.Equal(nChamp == 0 || nChamp == 2 ? 4 : 1, Player.roots().FindAll(go => go.name == arrEffect[nChamp]).Count);
        if (nChamp == 0)
        {
            monster.transform.position = new Vector3(-0.2f, 0.75f, 0f);
        }
        run("wait 3");
        Assert.True(monster.fHP < monster.fHPMax);
        // Three seconds after the cast, skill 1's button is still disabled while it cools down.
        Assert.Equal(UIButtonColor.State.Disabled, find<UIButton>("BtnSkill1").state);
        // Mana is emptied so that the final refusal depends on the skill's cost.
        champ.fMP = 0;
        run("wait 30", "tap BtnSkill1");
        Assert.True(refused());
    }

    [Fact]
    public void ChampionInfoShowsStatsAndSkillTexts()
    {
        GameMNG game = start();
        // With a Shield placed, defence reads 8.00% and max HP 1100, while attack stays at the 50
        // base.
        place(game, "Shield");
        run("tap BtnSideChamp");
        string strInfo = run("show PnlChampionInfo");
        Assert.Contains("LabelChampName \"Teemo\"", strInfo);
        Assert.Contains("LabelAttack \"50\"", strInfo);
        Assert.Contains("LabelDefence \"8.00%\"", strInfo);
        Assert.Contains("LabelHpMax \"1100\"", strInfo);
        Assert.Contains("BtnSkillUI1 [Skill_Teemo_2]", strInfo);
        Assert.Equal("Btn_SideMenu_Selected", find<UISprite>("BtnSideChamp").spriteName);
        // Tapping the same skill button toggles its description open, then shut.
        run("tap BtnSkillUI0");
        Assert.Equal("SkillDescription\n  LabelSkillName \"Poison Dart\"\n  LabelSkillMp \"MP30\"\n  LabelSkillCooltime \"5s\"\n  LabelSkillDesc \"Throws a poison dart at a random monster, hurting it over time.\"", run("show SkillDescription"));
        run("tap BtnSkillUI0");
        Assert.Equal("no active object SkillDescription", run("show SkillDescription"));
    }

    [Fact]
    public void ClearedMissionPaysRpAndShowsItsPopup()
    {
        GameMNG game = start();
        // Placing a Longsword clears mission 0 within 1.1 s and pays 3 RP; the popup closes within
        // a further 2.5 s, and the final RP check shows the reward is not paid a second time.
        place(game, "Longsword");
        run("wait 1.1");
        Assert.True(game.missionMNG.listMission[0].bClear);
        Assert.Equal(3, game.nRp);
        Assert.Equal("PopupMissionClear(Clone)\n  LabelMission \"Make a Longsword\"\n  LabelReward \"3\"", run("show PopupMissionClear(Clone)"));
        run("wait 2.5");
        Assert.Equal("no active object PopupMissionClear(Clone)", run("show PopupMissionClear(Clone)"));
        run("wait 2");
        Assert.Equal(3, game.nRp);
    }

    [Fact]
    public void RpShopSellsItemsRefillsAndGold()
    {
        GameMNG game = start();
        game.nRp = 10;
        // After RP is set, a 0.1 s wait lets the side button show its alarm.
        run("wait 0.1");
        Assert.Contains("AlarmRp", run("show BtnSideRpShop"));
        run("tap BtnSideRpShop");
        Assert.Equal("10", label("PnlRpShop/LabelRp"));
        // A Longsword costs 5 RP (10 to 5) and lands in place 0; its next price shows 8.
        run("tap BtnRpBuyLongsword");
        Assert.Equal("Longsword", game.listPlace[0].getOrg().name);
        Assert.Equal(5, game.nRp);
        Assert.Equal("8", label("BtnRpBuyLongsword/LabelPrice"));
        // An HP refill at full HP is refused, so RP stays at 5; at 500 HP it costs 2 and fills HP
        // to max.
        run("tap BtnRpCategory1", "tap BtnRpHp");
        Assert.Equal(5, game.nRp);
        game.mChampion.fHP = 500;
        run("tap BtnRpHp");
        Assert.Equal(3, game.nRp);
        Assert.Equal(game.mChampion.fHpMax, game.mChampion.fHP);
        int nGold = game.nGold;
        // Buying gold spends the last 3 RP for 50 to 100 gold, and its popup shows the exact
        // amount gained.
        run("tap BtnRpGold", "wait 0.6");
        Assert.Equal(0, game.nRp);
        Assert.InRange(game.nGold - nGold, 50, 100);
        Assert.Equal((game.nGold - nGold).ToString(), label("PopupRpGold(Clone)/LabelReward"));
        run("tap BtnRpCategory0", "tap BtnRpInfoArmor");
        Assert.Equal("Armor", label("PnlItemInfo/LabelName"));
    }

    [Fact]
    public void RpBoxOnTheFifthWaveGivesRpAfterAnAd()
    {
        GameMNG game = start();
        // Wave 5 is set before the countdown ends, so the RP box appears within 5.1 s; opening it
        // pauses play.
        game.nWave = 5;
        run("wait 5.1", "tap RpBox(Clone)");
        Assert.Equal("PnlAdGift\n  LabelRandomValue \"2 ~ 8\"\n  BtnWatchAd [Btn_Basic_Default]\n  BtnClose [Btn_Basic_Default]", run("show PnlAdGift"));
        Assert.Equal(0, GameMNG.fPlaySpeed);
        int nMonster = game.listMonster.Count;
        // Closing the gift panel restores speed 1, and spawning goes on, as the larger monster
        // count shows.
        run("tap PnlAdGift/BtnClose", "wait 1");
        Assert.Equal(1, GameMNG.fPlaySpeed);
        Assert.True(game.listMonster.Count > nMonster);
        // Watching the ad pays 2 to 8 RP, shown on the gem label, and removes the box without
        // pausing play.
        run("tap RpBox(Clone)", "tap PnlAdGift/BtnWatchAd");
        Assert.InRange(game.nRp, 2, 8);
        Assert.Equal(game.nRp.ToString(), label("LabelGetGemValue"));
        Assert.Equal("no active object RpBox(Clone)", run("show RpBox(Clone)"));
        Assert.Equal(1, GameMNG.fPlaySpeed);
    }

    [Fact]
    public void SpeedTimeFromAdsPauseAndTheEscapeOrder()
    {
        GameMNG game = start();
        // With no speed time left, the speed button opens the ad panel and pauses play; one ad
        // grants 10 minutes and switches to x2.
        run("tap BtnSpeed");
        Assert.Contains("LabelTimeValue \"10 m 00 s\"", run("show PnlSpeed"));
        Assert.Equal(0, GameMNG.fPlaySpeed);
        run("tap PnlSpeed/BtnWatchAd", "wait 0.9");
        Assert.Equal("BtnSpeed [Btn_Basic_Default]\n  LabelSpeed \"x2\"\n  LabelSpeedTime \"9:59\"", run("show BtnSpeed"));
        // While time remains, the next tap moves from x2 to speed 4 and the one after to 1.
        run("tap BtnSpeed");
        Assert.Equal(4, GameMNG.fPlaySpeed);
        run("tap BtnSpeed");
        Assert.Equal(1, GameMNG.fPlaySpeed);
        run("tap BtnSpeed");
        // Cutting the remaining time to 0.5 s lets it run out within the 1 s wait, dropping speed
        // to 1 and hiding the time label.
        data.timeSpan = System.TimeSpan.FromSeconds(0.5);
        run("wait 1");
        Assert.Equal(1, GameMNG.fPlaySpeed);
        Assert.Equal("BtnSpeed [Btn_Basic_Default]\n  LabelSpeed \"x1\"", run("show BtnSpeed"));
        run("tap BtnSpeed");
        Assert.Contains("LabelTimeValue \"10 m 10 s\"", run("show PnlSpeed"));
        run("tap PnlSpeed/BtnClose");
        Assert.Equal(1, GameMNG.fPlaySpeed);

        // Escape closes the topmost panel first: item info, then the RP shop; only with nothing
        // open does a further Escape open pause at speed 0.
        run("tap BtnSideRpShop", "tap BtnRpInfoScope", "key escape");
        Assert.Contains("PnlRpShop", run("show Camera"));
        Assert.DoesNotContain("PnlItemInfo", run("show Camera"));
        run("key escape", "key escape");
        Assert.Contains("PnlPause", run("show Camera"));
        Assert.Equal(0, GameMNG.fPlaySpeed);
        // Escape inside pause closes only the help popup, so play stays paused until Resume.
        run("tap BtnHelp", "key escape");
        Assert.DoesNotContain("HelpPopup", run("show Camera"));
        Assert.Equal(0, GameMNG.fPlaySpeed);
        run("tap BtnResume");
        Assert.Equal(1, GameMNG.fPlaySpeed);
        Assert.DoesNotContain("PnlPause", run("show Camera"));
    }

    [Fact]
    public void DefeatOffersContinueByAdOrGemsThenASecondDefeatEndsTheRun()
    {
        GameMNG game = start();
        Monster monster = firstMonster(game);
        // With 1 HP, no regeneration and a champion holding fire, the first monster's hits defeat
        // it within 14 s.
        game.mChampion.fHP = 1;
        game.mChampion.fHpRegen = 0;
        run("wait 14");
        Assert.Equal("PnlContinue\n  LabelDeathByHp \"Your champion fell\"\n  BtnContinueAd [Btn_Basic_Default]\n  BtnContinueGem [Btn_Basic_Default] (disabled)\n  BtnContinueResult [Btn_Basic_Default]", run("show PnlContinue"));
        // The gem continue is disabled with no gems; at 150 it costs 100, clears the field,
        // refills HP and restarts from wave 0 with a 10 s countdown.
        data.nDiamond = 150;
        run("key escape", "tap BtnContinueGem");
        Assert.Equal(50, data.nDiamond);
        Assert.Empty(game.listMonster);
        Assert.Equal(game.mChampion.fHpMax, game.mChampion.fHP);
        Assert.Equal("10s", label("LabelTimeLeft"));
        Assert.Equal("Wave 0/300", label("LabelWave"));
        // Negative HP plus a dealDamage call ends the run without a second offer, going straight
        // to the Over scene with final wave 0.
        game.mChampion.fHP = -1;
        game.mChampion.dealDamage(monster);
        run("wait 0.1");
        Assert.Equal("Over", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(0, data.nFinalWave);
    }

    [Fact]
    public void VictoryAfterTheLastWaveOpensTheClearPanel()
    {
        GameMNG game = start();
        // A last wave of 1 makes wave 1 final; by 26 s the firing champion has cleared it and the
        // clear panel opens, and continuing records final wave 1.
        data.nLastWave = 1;
        run("wait 26");
        Assert.Equal("PnlClear\n  BtnContinueVictory [Btn_Basic_Default]", run("show PnlClear"));
        run("tap BtnContinueVictory", "wait 0.1");
        Assert.Equal("Over", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(1, data.nFinalWave);
        Assert.Equal(50.0, data.listGameStat[0]);
    }

    [Fact]
    public void MonstersLeftAfterTheLastWaveOpenTheContinuePanelOnce()
    {
        GameMNG game = start();
        // Holding fire leaves wave 1's monsters alive past the last wave, which opens the continue
        // panel by time; the mission panel still opens 0.1 s later.
        game.mChampion.fAttackSpeed = 0;
        data.nLastWave = 1;
        run("wait 26");
        Assert.Contains("LabelDeathByTime", run("show PnlContinue"));
        run("tap BtnSideMission", "wait 0.1");
        Assert.True(active("PnlMission"));
    }

    [Fact]
    public void RunIsSavedAndResumedFromMainAndAbandoningSavesIt()
    {
        // Runs under German culture, so the saved strings are written with a decimal comma in
        // effect.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        GameMNG game = start();
        game.nWave = 2;
        game.nGold = 1000;
        game.nRp = 20;
        place(game, "Longsword", "Shield");
        game.finalMNG.listFinalSlot[3].nCount = 2;
        // Buys one splash and one crit-type level, then Armor from the RP shop, so upgrade levels,
        // RP and a third board item all enter the save.
        run("tap BtnTabUpgrade", "tap BtnUpgradeSplash", "tap BtnUpgradeCriType", "tap BtnSideRpShop", "tap BtnRpBuyArmor", "tap PnlRpShop/BtnClose");
        firstMonster(game, 5000);
        game.mChampion.fHP = 700.5;
        Vector3 vecMonster = game.listMonster[0].transform.position;
        int nGold = game.nGold;
        // Quitting writes wave, gold, mode, RP and a flag joined by "!", and the item names in
        // place order, with each empty place left blank between commas.
        run("quit");
        Assert.Equal("2!" + nGold + "!Normal!18!False", PlayerPrefs.GetString("tempData"));
        Assert.Equal("Longsword,Shield,Armor" + new string(',', 18), PlayerPrefs.GetString("tempDataItem"));

        // Resetting the player and loading scene 0 again rebuilds everything from the saved prefs
        // alone.
        Player.reset(strDataPath);
        Scenes.register();
        Player.loadScene(0);
        run("wait 1.5", "tap BtnStartGame");
        Assert.Equal("Wave : 2", label("PnlLoadTemp/LabelWave"));
        run("tap BtnStartTemp", "wait 0.5");
        game = GameMNG.getInstance();
        Assert.Contains("BtnTempDataContinue", run("show PnlContinueTemp"));
        Assert.Equal(0, GameMNG.fPlaySpeed);
        Assert.Equal(nGold.ToString(), label("LabelGold"));
        Assert.Equal(new[] { "Longsword", "Shield", "Armor" }, game.listPlace.FindAll(p => p.mItem != null).ConvertAll(p => p.getOrg().name).ToArray());
        Assert.Equal(2, game.finalMNG.listFinalSlot[3].nCount);
        Assert.Equal(1, game.upgradeMNG.nLevelSplash);
        run("tap BtnTabUpgrade");
        // Splash level 1 survives the reload, so its next price reads 45.
        Assert.Equal("45", label("BtnUpgradeSplash/LabelPrice"));
        Assert.True(game.missionMNG.listMission[0].bClear);
        Assert.Equal(18, game.nRp);
        Assert.Equal(8, game.listBtnRpBuy[4].nPrice);
        // Monster HP, defence and position and the champion's HP are restored; the doubles are
        // compared to 3 decimal places.
        Assert.Equal(5000, game.listMonster[0].fHP, 3);
        Assert.Equal(2f, game.listMonster[0].fDefence);
        Assert.Equal(700.5, game.mChampion.fHP, 3);
        Assert.Equal(vecMonster.x, game.listMonster[0].transform.position.x, 3);
        Assert.Equal("Wave 2/300", label("LabelWave"));
        run("tap BtnTempDataContinue");
        Assert.Equal(1, GameMNG.fPlaySpeed);
        game.nGold = 99;
        // Abandoning from pause returns to Main and saves again, so the changed gold of 99 appears
        // in tempData.
        run("key escape", "tap BtnAbandonGame");
        Assert.Equal("Main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.StartsWith("2!99!", PlayerPrefs.GetString("tempData"));
    }

    [Fact]
    public void ContinueStartsFromTheContinueLevelWithItsGold()
    {
        // LevelMax 45 gives continue level 16 and a continue gold above the base 15; after the 10
        // s countdown wave 16 starts with the enemy info already shown.
        PlayerPrefs.SetInt("LevelMax", 45);
        Player.loadScene(0);
        run("wait 1.5", "tap ToggleContinue", "tap BtnStartGame", "wait 0.1");
        GameMNG game = GameMNG.getInstance();
        Assert.Equal(data.nGoldContinue, game.nGold);
        Assert.True(game.nGold > 15);
        Assert.Contains("BtnContinueGame", run("show PnlContinueGame"));
        Assert.Equal(0, GameMNG.fPlaySpeed);
        string strInfo = label("LabelEnemyInfo");
        run("key escape", "tap BtnContinueGame", "wait 10.1");
        Assert.Equal("Wave 16/300", label("LabelWave"));
        Assert.Equal(strInfo, label("LabelEnemyInfo"));
        // bContinue is cleared once the continue start has been used.
        Assert.False(game.bContinue);
    }

    [Fact]
    public void BalanceLogListsEachSavedLevel()
    {
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        GameMNG game = start();
        game.mChampion.fAttackSpeed = 1.5f;
        // Each BtnTestSave tap adds a line for the current level with attack and attack speed,
        // formatted in the current culture, hence "1,5".
        run("wait 5.1", "tap BtnTestSave", "wait 20", "tap BtnTestSave");
        Assert.Equal("Lv : 1 Attack : 50 AttackSpeed : 1,5 최종 : 0\nLv : 2 Attack : 50 AttackSpeed : 1,5 최종 : 0\n\n", label("LabelTest"));
        // Reloading the Game scene keeps the log and adds one more line break.
        run("scene 2", "wait 0.1");
        Assert.Equal("Lv : 1 Attack : 50 AttackSpeed : 1,5 최종 : 0\nLv : 2 Attack : 50 AttackSpeed : 1,5 최종 : 0\n\n\n", label("LabelTest"));
    }
}
