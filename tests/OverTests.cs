/*
 * These tests drive the game from its first scene with host commands and check the result scene.
 * One plays a short run until the continue panel shows, then checks the result labels, item slot,
 * gem credit, review panel and ad count, and goes through the reward ads and the escape key. The
 * others set saved data directly and load scene 3 to check the wave clamp, a single gem credit and
 * when the review is asked.
 */
using System.Linq;
using Ads;
using UnityEngine;
using Xunit;

/// <summary>Job 34: the result scene, reached by a short run and by the rules it rests on.</summary>
public class OverTests : World
{
    [Fact]
    public void AShortRunEndsOnTheResultScreen()
    {
        Player.loadScene(0);
        run("wait 1.5", "tap BtnStartGame", "wait 1", "tap HelpPopup(Clone)/BtnClose", "tap BtnGetRandom");
        // Waits up to 120 steps of 10 seconds of game time for the continue panel; if it never
        // shows, the loop just ends and the checks below fail.
        for (int i = 0; i < 120 && !active("PnlContinue"); i++)
        {
            run("wait 10");
        }
        int nInterstitial = AdNetwork.nInterstitialShown;
        run("tap BtnContinueResult", "wait 0.1");

        Assert.NotNull(OverMNG.getInstance());
        Assert.Equal(data.listGameStat[0].ToString("0"), label("Stats/LabelAttack"));
        Assert.Equal(data.listGameStat[1].ToString("0.000"), label("Stats/LabelAttackSpeed"));
        Assert.Equal(data.listGameStat[2].ToString("0.00") + "%", label("Stats/LabelDefence"));
        Assert.Equal(data.listGameStat[4].ToString("0.0") + "%", label("Stats/LabelCriticalDamage"));
        Assert.Equal(data.listGameStat[6].ToString("0.0"), label("Stats/LabelVampiric"));
        // First throws if every final slot is empty; IndexOf gives the number in the slot's name.
        Item item = data.listItemFinal.First(i => i != null);
        Assert.Equal(item.spriteName, find<UISprite>("ItemSlot" + data.listItemFinal.IndexOf(item)).spriteName);
        Assert.Equal("Teemo", label("Camera/LabelChampName"));
        Assert.True(data.nFinalWave > 20);
        Assert.Equal(data.nFinalWave.ToString(), label("LabelFinalWave"));
        // Equal only if the run began with no diamonds.
        Assert.Equal(data.nGemGet, data.nDiamond);
        Assert.Equal(data.nGemGet.ToString(), label("LabelGemGet"));
        Assert.True(active("PnlReview"));
        Assert.Equal(nInterstitial + 1, AdNetwork.nInterstitialShown);

        // The champion-panel ad and the rune ad give their rewards here too.
        int nDiamond = data.nDiamond;
        run("tap BtnChamp", "tap BtnChampAd");
        // The label must show the diamonds the champion ad added, measured as after minus before.
        Assert.Equal((data.nDiamond - nDiamond).ToString(), label("PnlGetGem/LabelGem"));
        int nRunes = data.listRuneLevel.Sum();
        run("tap PnlGetGem/BtnClose", "tap BtnRune", "tap BtnRuneAd");
        Assert.Equal(nRunes + 1, data.listRuneLevel.Sum());
        Assert.True(active("PnlUpgradeAd"));

        // Escape closes the champion, rune and review panels in turn; then a new game.
        run("key escape");
        Assert.False(active("PnlSelectChamp"));
        run("key escape");
        Assert.False(active("PnlRune"));
        run("key escape");
        Assert.False(active("PnlReview"));
        run("tap BtnGame", "wait 0.1");
        Assert.NotNull(GameMNG.getInstance());
    }

    [Fact]
    public void TheWaveIsClampedToTheLastWaveAndTheGemsAreCreditedOnce()
    {
        Player.loadScene(0);
        // If the last wave were 100, the final wave would be 150 and the label must still read
        // 100.
        data.nFinalWave = data.nLastWave + 50;
        data.nGemGet = 30;
        data.listFinalCount[2] = 3;
        run("scene 3", "wait 1");

        Assert.Equal(data.nLastWave.ToString(), label("LabelFinalWave"));
        // 30 both in memory and in the saved value shows the gems were added once, not twice.
        Assert.Equal(30, data.nDiamond);
        Assert.Equal(30, PlayerPrefs.GetInt("nGem"));
        Assert.Equal("X3", label("FinalSlot2/LabelCount"));
    }

    [Fact]
    public void TheReviewIsAskedOncePastWaveTwenty()
    {
        Player.loadScene(0);
        data.nFinalWave = 20;
        run("scene 3");
        Assert.False(active("PnlReview"));
        run("key escape", "wait 0.1");
        Assert.NotNull(MainSceneMNG.getInstance());

        data.nFinalWave = 21;
        run("scene 3");
        Assert.True(active("PnlReview"));
        Assert.Equal(1, PlayerPrefs.GetInt("ReviewAsk"));
        run("tap BtnMain", "wait 0.1");
        Assert.NotNull(MainSceneMNG.getInstance());

        run("scene 3");
        Assert.False(active("PnlReview"));
    }
}
