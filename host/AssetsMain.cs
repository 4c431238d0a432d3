// The assets the start needs: the audio clips (with their lengths) that SoundMNG and the game's
// sounds play, and the help popup prefab (tutorial, stats and tips tabs) that PausePopupViewHelp
// opens.
using UnityEngine;

public static partial class Assets
{
    /// <summary>
    /// Each clip is built once by a static field initializer, so the clips exist before build is
    /// called.
    /// </summary>
    public static AudioClip clipButton = new AudioClip("Button", 0.2f);
    public static AudioClip clipDisabled = new AudioClip("Disabled", 0.3f);
    public static AudioClip clipBgm = new AudioClip("Bgm", 120f);
    public static AudioClip clipBgmOver = new AudioClip("BgmOver", 60f);
    public static AudioClip clipBgmVictory = new AudioClip("BgmVictory", 8f);
    public static AudioClip clipUpgrade = new AudioClip("Upgrade", 0.8f);
    public static AudioClip clipGetReward = new AudioClip("GetReward", 1f);
    public static AudioClip clipCritical = new AudioClip("Critical", 0.5f);
    public static AudioClip clipSpeedUp = new AudioClip("SpeedUp", 1f);
    public static AudioClip clipGetItem = new AudioClip("GetItem", 0.5f);
    public static AudioClip clipGetItemCombine = new AudioClip("GetItemCombine", 0.8f);
    public static AudioClip clipGetItemFinal = new AudioClip("GetItemFinal", 1.5f);
    public static AudioClip clipSell = new AudioClip("Sell", 0.5f);

    public static GameObject prefabHelpPopup;

    /// <summary>
    /// Each line becomes one tutorial page, so the panel holds as many pages as this array has
    /// lines, twelve here.
    /// </summary>
    static readonly string[] arrTutorial =
    {
        "Tap Random to buy a tier-one item for 15 gold.",
        "Items on the board make your champion stronger.",
        "Drag items into the combination zones to make a higher tier.",
        "Tap an item to see its stats and what it makes.",
        "Tier 6 final items count in their slots.",
        "Sell an item back for 70% of its price.",
        "Monsters walk the loop and shoot your champion.",
        "With 50 monsters on the field the run is lost.",
        "Spend gold on upgrades for each item type.",
        "Use your champion's two skills with MP.",
        "Missions and RP boxes give RP for the RP shop.",
        "Gems buy champions and runes in the lobby.",
    };

    /// <summary>
    /// Each tip becomes a label named Tip1 to Tip5 under TipsPanel.
    /// </summary>
    static readonly string[] arrTip =
    {
        "Critical items pay off with critical damage.",
        "Slow and dot shots help against fast waves.",
        "Boss waves come every tenth wave.",
        "Watch an ad for speed time.",
        "Runes stay with you for every run.",
    };

    /// <summary>
    /// The Main part builds only the help popup. The clips above are already set by their
    /// initializers.
    /// </summary>
    static partial void buildMain()
    {
        prefabHelpPopup = helpPopup();
    }

    /// <summary>
    /// HelpPopup with its three tabs, a TutorialPanel of 12 pages, tips tagged "tip" under TipText,
    /// and a close button that destroys the popup.
    /// </summary>
    static GameObject helpPopup()
    {
        GameObject go = Build.prefab("HelpPopup");
        HelpPopup help = go.AddComponent<HelpPopup>();
        // The close button calls DestoryObj on this Destroy component, which sits on the popup
        // itself.
        Destroy destroy = go.AddComponent<Destroy>();
        help.tutorialBtn = Build.button("BtnTutorial", go, help, "TutorialOn").gameObject;
        help.statsInfoBtn = Build.button("BtnStatsInfo", go, help, "StatsInfoOn").gameObject;
        help.tipsBtn = Build.button("BtnTips", go, help, "TipsOn").gameObject;

        // Only the tutorial panel starts active. Build.panel leaves the stats and tips panels
        // inactive, so the tutorial tab shows first.
        help.tutorialPanel = Build.panel("TutorialPanel", go, true);
        TutorialPanel tutorial = help.tutorialPanel.AddComponent<TutorialPanel>();
        // The page array is sized from arrTutorial, so adding a line adds a page without any other
        // change.
        tutorial.tutoPage = new GameObject[arrTutorial.Length];
        for (int i = 0; i < arrTutorial.Length; i++)
        {
            // Page names count from 1, while the array index counts from 0.
            tutorial.tutoPage[i] = Build.label("Page" + (i + 1), help.tutorialPanel, arrTutorial[i]).gameObject;
        }
        tutorial.pageIndicator = Build.label("LabelPage", help.tutorialPanel);
        tutorial.prevBtn = Build.button("BtnPrev", help.tutorialPanel, tutorial, "PrevBtn");
        tutorial.nextBtn = Build.button("BtnNext", help.tutorialPanel, tutorial, "NextBtn");

        help.statsInfoPanel = Build.panel("StatsInfoPanel", go);
        Build.label("LabelStatsInfo", help.statsInfoPanel, "Defence, penetrate and critical rate are percents; regen is per 5 seconds.");

        help.tipsPanel = Build.panel("TipsPanel", go);
        TipText tipText = help.tipsPanel.AddComponent<TipText>();
        for (int i = 0; i < arrTip.Length; i++)
        {
            // Each tip label is tagged "tip".
            Build.label("Tip" + (i + 1), help.tipsPanel, arrTip[i]).gameObject.tag = "tip";
        }
        // The random-tip button calls btnRandomTips on the TipText placed on the tips panel.
        Build.button("BtnRandomTip", help.tipsPanel, tipText, "btnRandomTips");

        Build.button("BtnClose", go, destroy, "DestoryObj");
        return go;
    }
}
