// Scene 3 Over: the result screen. OverMNG with the run's 21 stats, final-item counts, the items
// held, the champion, the final wave and gems won, and the review prompt; the champion, quest and
// rune panels shared with Main; buttons back to Main and to a new game, share; Escape.
using System.Collections.Generic;
using UnityEngine;

public static class SceneOver
{
    // Per stat in GameMNG.setLastStat's order, in the formats PnlChampInfoBase shows: the name,
    // its decimals, shown as %.
    static readonly string[] arrStat = { "Attack", "AttackSpeed", "Defence", "CriticalRate", "CriticalDamage", "Penetrate", "Vampiric", "Cooltime", "Hp", "Mp", "HpRegen", "MpRegen", "BossDamage", "Slow", "AdditionalDamage", "Splash", "Reflect", "InstantDeath", "NoDamage", "CriticalMpRegen", "Dot" };
    static readonly int[] arrStatDecimal = { 0, 3, 2, 2, 1, 1, 1, 1, 0, 0, 1, 1, 0, 1, 0, 1, 1, 1, 1, 1, 0 };
    static readonly bool[] arrStatPercent = { false, false, true, true, true, true, false, true, false, false, false, false, true, true, true, true, true, true, true, false, true };

    /// <summary>The item atlas, an asset kept under the prefab root (OverMNG renames it).</summary>
    static UIAtlas atlasItem;

    public static void build()
    {
        GameObject goCamera = Build.obj("Camera");
        goCamera.AddComponent<UICamera>();
        OverMNG over = Build.add<OverMNG>("OverMNG", goCamera);
        stats(over, Build.obj("Stats", goCamera));
        slots(over, Build.obj("Slots", goCamera));

        over.labelFinalWave = Build.label("LabelFinalWave", goCamera);
        over.labelGemGet = Build.label("LabelGemGet", goCamera);
        over.labelChampName = Build.localized("LabelChampName", goCamera, "");
        over.listChampImage = new List<GameObject>();
        foreach (Champion champ in Assets.listChampion)
        {
            over.listChampImage.Add(Build.sprite("ChampImage" + over.listChampImage.Count, goCamera, champ.name).gameObject);
            over.listChampImage[over.listChampImage.Count - 1].SetActive(false);
        }

        over.goPnlNoUpgrade = SceneMain.popupNoUpgrade(goCamera);
        GameObject goPnlInfo;
        over.goPnlChamp = SceneMain.champPanel(goCamera, false, out goPnlInfo).gameObject;
        over.goPnlQuest = SceneMain.questPanel(goCamera);
        over.goPnlUpgrade = SceneMain.runePanel(goCamera, over.goPnlNoUpgrade);
        over.goIconChampion = SceneMain.sideButton("BtnChamp", goCamera, over.goPnlChamp, "IconChampion");
        over.goIconQuest = SceneMain.sideButton("BtnQuest", goCamera, over.goPnlQuest, "IconQuest");
        over.goIconUpgrade = SceneMain.sideButton("BtnRune", goCamera, over.goPnlUpgrade, "IconUpgrade");
        over.goPnlGetGem = SceneMain.popupGetGem(goCamera, out over.labelGetGemValue);
        over.goPnlUpgradeAd = SceneMain.popupUpgradeAd(goCamera, out over.spriteRuneUpgrade, out over.localizeRuneUpgrade);

        over.goReview = Build.panel("PnlReview", goCamera);
        Build.label("LabelReview", over.goReview, "Enjoying the game? Rate it!");
        SceneMain.button<BtnLink>("BtnRate", over.goReview, "Rate");
        Build.tappable<BtnClosePnl>("BtnClose", over.goReview).goPnl = over.goReview;

        SceneMain.button<BtnSceneChange>("BtnMain", goCamera, "click").scene = BtnSceneChange.BtnScene.Main;
        SceneMain.button<BtnSceneChange>("BtnGame", goCamera, "click").scene = BtnSceneChange.BtnScene.Game;
        SceneMain.button<Share>("BtnShare", goCamera, "ButtonShare");
    }

    /// <summary>The 21 stat labels with their format flags.</summary>
    static void stats(OverMNG over, GameObject goParent)
    {
        over.listStatLabel = new List<UILabel>();
        over.listGameStatBool = new List<bool>(arrStatPercent);
        over.listStatDecimal1 = new List<bool>();
        over.listStatDecimal2 = new List<bool>();
        over.listStatDecimal3 = new List<bool>();
        for (int i = 0; i < arrStat.Length; i++)
        {
            over.listStatLabel.Add(Build.label("Label" + arrStat[i], goParent));
            over.listStatDecimal1.Add(arrStatDecimal[i] == 1);
            over.listStatDecimal2.Add(arrStatDecimal[i] == 2);
            over.listStatDecimal3.Add(arrStatDecimal[i] == 3);
        }
    }

    /// <summary>
    /// One greyed slot per final item with its count label, and the 21 slots of the items held
    /// (one per Place of the Game scene), drawn from the item atlas.
    /// </summary>
    static void slots(OverMNG over, GameObject goParent)
    {
        over.listFinalSlotSprite = new List<UISprite>();
        over.listFinalSlotLabel = new List<UILabel>();
        foreach (Item item in Assets.listFinalItem)
        {
            UISprite sprite = Build.sprite("FinalSlot" + over.listFinalSlotSprite.Count, goParent, item.spriteName);
            sprite.color = new Color(0.5f, 0.5f, 0.5f);
            over.listFinalSlotSprite.Add(sprite);
            over.listFinalSlotLabel.Add(Build.label("LabelCount", sprite.gameObject, "X0"));
        }
        if (atlasItem == null)
        {
            atlasItem = Build.prefab("AtlasItem").AddComponent<UIAtlas>();
        }
        over.listItemSlotSprite = new List<UISprite>();
        for (int i = 0; i < SceneGame.nPlaces; i++)
        {
            UISprite sprite = Build.sprite("ItemSlot" + i, goParent);
            sprite.atlas = atlasItem;
            over.listItemSlotSprite.Add(sprite);
        }
    }
}
