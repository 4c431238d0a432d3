/*
 * Checks the Game scene's combat, economy, item and mission rules. Each test starts a run with
 * start(), sets fields on the champion, a monster or a manager directly, and then either calls the
 * damage methods itself or drives frames with run() lines such as tap, drag, wait and show.
 * Results are read back from those fields, from labels, from the text run prints for a panel and
 * from the shared data object.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules and branches the Game scene's jobs rest on.</summary>
public class GameRulesTests : GameWorld
{
    /// <summary>
    /// Split on spaces, the enemy text's eighth token, arrStat[7], is the DEF figure, so "DEF 3"
    /// must match fDefence 3. Only the wave 10 row expects a boss.
    /// </summary>
    [Theory]
    [InlineData(7, "HP 38 / ATK 2 / DEF 3 / TYPE Defence", "MonsterDefence(Clone)")]
    [InlineData(8, "HP 90 / ATK 2 / DEF 1 / TYPE Health", "MonsterHealth(Clone)")]
    [InlineData(9, "HP 66 / ATK 1 / DEF 2 / TYPE Speed", "MonsterSpeed(Clone)")]
    [InlineData(10, "HP 2.2K / ATK 10 / DEF 12 / TYPE BOSS", "MonsterBoss(Clone)")]
    [InlineData(15, "HP 103 / ATK 5 / DEF 3 / TYPE Attack", "MonsterAttack(Clone)")]
    public void WaveTypeRatesShapeTheMonstersAsTheEnemyInfoShows(int nWave, string strInfo, string strMonster)
    {
        GameMNG game = start();
        game.nWave = nWave;
        Monster monster = firstMonster(game, 1);
        Assert.Equal(strInfo, label("LabelEnemyInfo"));
        Assert.Equal(strMonster, monster.name);
        string[] arrStat = strInfo.Split(' ');
        Assert.Equal(arrStat[7], monster.fDefence.ToString());
        Assert.Equal(nWave == 10, monster.bBoss);
    }

    [Fact]
    public void NormalShotDamageFollowsDefencePenetrateCriticalSplashBossAndInstantDeath()
    {
        GameMNG game = start();
        Monster monster = firstMonster(game, 1000);
        Champion champ = game.mChampion;
        champ.nAttack = 100;
        champ.fCriticalDamage = 200;
        champ.fCriticalMpRegen = 5;
        champ.fSplash = 30;
        champ.fVampiric = 4;
        champ.fHP = 500;
        champ.fMP = 0;
        // Each hit first puts the monster back to 1000 HP, so the value returned is that one hit's
        // damage.
        System.Func<bool, bool, double> hit = (bCritical, bSplash) =>
        {
            monster.fHP = 1000;
            monster.dealDamage(champ, Bullet.Type.Normal, bCritical, bSplash);
            return 1000 - monster.fHP;
        };
        // These values fit attack 100 cut by 2%: 98 plain, 196 with the 200% critical, and 29.4
        // for a 30% splash. Vampiric 4 takes HP from 500 to 504, and the critical grants the 5 MP.
        Assert.Equal(98, hit(false, false), 3);
        Assert.Equal(504, champ.fHP);
        Assert.Equal(196, hit(true, false), 3);
        Assert.Equal(5, champ.fMP);
        Assert.Equal(29.4, hit(false, true), 3);
        // Penetrate 50 halves the cut to 1%, which gives 99, and an attack of 0.5 still deals 1.
        champ.fPenetrate = 50;
        Assert.Equal(99, hit(false, false), 3);
        champ.nAttack = 0.5f;
        Assert.Equal(1, hit(false, false), 3);
        champ.nAttack = 100;
        // With penetrate still at 50, the 50% boss bonus gives 99 × 1.5 = 148.5.
        champ.fBossDamage = 50;
        monster.bBoss = true;
        Assert.Equal(148.5, hit(false, false), 3);
        monster.bBoss = false;
        // Death 100 kills outright: the monster leaves listMonster, fDeathUpdate becomes 3, and
        // gold goes from 15 to 17.
        champ.fDeath = 100;
        Champion.fDeathUpdate = -1;
        monster.fHP = 1000;
        monster.dealDamage(champ, Bullet.Type.Normal, false, false);
        Assert.Empty(game.listMonster);
        Assert.Equal(3f, Champion.fDeathUpdate);
        Assert.Equal(17, game.nGold);
    }

    [Theory]
    [InlineData(1, 1, 200f)]
    [InlineData(2, 5, 60f)]
    public void SkillShotsHitForTheirShareOfAttackLessDefence(int nChamp, int nShots, float fRate)
    {
        GameMNG game = start(nChamp);
        Monster monster = firstMonster(game);
        monster.fDefence = 50;
        run("tap BtnSkill0", "wait 3");
        // Defence 50 halves each shot. Champion 2 expects 5 shots × 60% × 0.5, which is 1.5 ×
        // attack, and champion 1 expects one shot × 200% × 0.5, which is 1 × attack.
        Assert.Equal(nShots * game.mChampion.nAttack * fRate / 100 * 0.5, monster.fHPMax - monster.fHP, 3);
    }

    [Fact]
    public void ChampionHitsAreCutByDefenceDodgedByNoDamageAndReflectedOnce()
    {
        GameMNG game = start();
        Monster monster = firstMonster(game, 1000);
        Champion champ = game.mChampion;
        monster.nAttack = 10;
        champ.fDefence = 50;
        champ.fHP = 1000;
        // Attack 10 against defence 50 costs 5 HP, and NoDamage 100 then dodges the next hit
        // completely.
        champ.dealDamage(monster);
        Assert.Equal(995, champ.fHP, 3);
        champ.fNoDamage = 100;
        champ.dealDamage(monster);
        Assert.Equal(995, champ.fHP, 3);
        champ.fNoDamage = 0;
        champ.fReflect = 10;
        // The champion takes 5 from each hit, going from 995 to 985, but the monster loses 98 only
        // once: one reflected 100, cut by its 2%.
        champ.dealDamage(monster);
        champ.dealDamage(monster);
        Assert.Equal(1000 - 100 * 0.98, monster.fHP, 3);
        Assert.Equal(985, champ.fHP, 3);
    }

    [Fact]
    public void SlowDotAndAdditionalShotsComeEveryFiveSecondsLessTheUpgrade()
    {
        GameMNG game = start();
        game.nWave = 10;
        Monster monster = firstMonster(game, 1000);
        Champion champ = game.mChampion;
        champ.fSlow = 50;
        champ.fDotDamage = 10;
        champ.fAdditionalFiveSeconds = 100;
        game.upgradeMNG.nLevelAdditional = 10;
        // Nothing fires by 3.9 s, yet slow and dot both show by 4.5 s. Three seconds later the
        // slow is gone while the dot keeps hurting.
        run("wait 3.9");
        Assert.False(monster.goEffectSlow.activeSelf);
        Assert.Equal(1000, monster.fHP);
        run("wait 0.6");
        Assert.True(monster.goEffectSlow.activeSelf);
        Assert.True(monster.goEffectDot.activeSelf);
        Assert.True(monster.fHP < 1000 - 44);
        double fHp = monster.fHP;
        run("wait 3");
        Assert.False(monster.goEffectSlow.activeSelf);
        Assert.True(monster.goEffectDot.activeSelf);
        Assert.True(monster.fHP < fHp);
    }

    [Fact]
    public void GoldUpgradeDoublesNormalKillsButNotBosses()
    {
        GameMNG game = start();
        Monster monster = firstMonster(game, 1);
        // Gold level 100 doubles a normal kill's 2 gold to 4. The later boss kill adds a plain 2,
        // and quest counter 0 counts both kills.
        game.upgradeMNG.nLevelGold = 100;
        monster.dealDamage(game.mChampion, Bullet.Type.Normal, false, false);
        Assert.Equal(15 + 2 * 2, game.nGold);
        Assert.Contains(Player.roots(), go => go.name == "EffectGoldDouble(Clone)");
        run("wait 1");
        monster = game.listMonster[0];
        monster.bBoss = true;
        monster.dealDamage(1000, 0, 0);
        Assert.Equal(15 + 2 * 2 + 2, game.nGold);
        Assert.Equal(2, data.listQuestCount[0]);
    }

    [Fact]
    public void RandomDrawFollowsTheTierOneRates()
    {
        GameMNG game = start();
        foreach (GameObject go in ResourceMNG.getInstance().listItemTierOne)
        {
            // Only the Ring keeps a non-zero rate, so each draw is a Ring. The 45 gold buys three
            // draws, the fourth tap is refused, and quest counter 4 stays at 3.
            go.GetComponent<ItemTierOne>().nRate = go.name == "Ring" ? 1 : 0;
        }
        game.nGold = 45;
        run("tap BtnGetRandom", "tap BtnGetRandom", "tap BtnGetRandom", "tap BtnGetRandom");
        Assert.Equal(3, game.listPlace.FindAll(p => p.getOrg() != null && p.getOrg().name == "Ring").Count);
        Assert.Equal(0, game.nGold);
        Assert.True(refused());
        Assert.Equal(3, data.listQuestCount[4]);
    }

    [Fact]
    public void RecipesNeedDistinctItemsAndDropZonesAnExactMatch()
    {
        GameMNG game = start();
        place(game, "Sword", "Gloves");
        // With one Sword and one Gloves placed, the recipe lists two Swords, so Combine stays
        // disabled.
        run("tap Place0/Sword(Clone)", "tap PnlItemInfo/Make0");
        string strInfo = run("show PnlItemInfo");
        Assert.Contains("BtnCombine [Btn_Basic_Default] (disabled)", strInfo);
        Assert.Contains("Made0 [itemSword]\n    Exclamation", strInfo);
        Assert.Contains("Made1 [itemSword]\n  Made2", strInfo);

        place(game, "Sword");
        // Sword, Gloves and Sword match no recipe, so ResultItem has no child. Clearing DropZone1
        // leaves two Swords, which make a Longsword, and a Sword with Gloves makes a Scope.
        run("tap PnlItemInfo/BtnClose", "drag Place0/Sword(Clone) DropZone0", "drag Place1/Gloves(Clone) DropZone1", "drag Place2/Sword(Clone) DropZone2");
        Assert.Contains("ResultItem\n  DropZone0", run("show PnlCombination"));
        run("tap DropZone1");
        Assert.Contains("ResultItem\n    Longsword(Clone)", run("show PnlCombination"));
        run("tap DropZone2", "drag Place1/Gloves(Clone) DropZone2");
        Assert.Contains("ResultItem\n    Scope(Clone)", run("show PnlCombination"));
    }

    [Fact]
    public void ItemListMissionCountsEachFinalCopyOnce()
    {
        GameMNG game = start();
        Mission mission = game.missionMNG.listMission[5];
        // One copy in the first final slot does not clear the mission. Two copies clear it, add 30
        // RP and dim goClear to 0.3 alpha.
        game.finalMNG.listFinalSlot[0].nCount = 1;
        run("wait 1.1");
        Assert.False(mission.bClear);
        game.finalMNG.listFinalSlot[0].nCount = 2;
        run("wait 1.1");
        Assert.True(mission.bClear);
        Assert.Equal(30, game.nRp);
        Assert.Equal("Own two Sunblades", label("PopupMissionClear(Clone)/LabelMission"));
        Assert.Equal(0.3f, mission.goClear.GetComponent<UISprite>().color.a);
    }

    [Fact]
    public void FiftyMonstersLoseTheRunAndAfterAContinueMonstersLeftAtTheLastWaveEndIt()
    {
        GameMNG game = start();
        // With attack speed 0 nothing is killed, so 30 s at play speed 4 piles up 50 monsters and
        // the continue panel blames the count.
        game.mChampion.fAttackSpeed = 0;
        data.timeSpan = System.TimeSpan.FromHours(1);
        GameMNG.fPlaySpeed = 4;
        run("wait 30");
        Assert.Equal(50, game.listMonster.Count);
        Assert.Contains("LabelDeathByCount", run("show PnlContinue"));
        // Continuing by ad resumes at wave 5. With 5 made the last wave, the monsters left after
        // 10 s end the run on Over, recorded as death by time at final wave 5.
        run("tap BtnContinueAd");
        Assert.Equal("no active object PnlContinue", run("show PnlContinue"));
        Assert.Equal(5, game.nWave);
        data.nLastWave = 5;
        GameMNG.fPlaySpeed = 4;
        run("wait 10");
        Assert.Equal("Over", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(data.bDeathByTime);
        Assert.Equal(5, data.nFinalWave);
    }
}
