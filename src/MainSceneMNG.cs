/*
 * Drives the main menu scene. Once ProgramDataMNG and DataMNG report their data loaded, Update
 * fills the level and continue-gold labels, sets the language on first play and starts a
 * daily-reward check. After that it refreshes the champion, quest and upgrade notice icons every
 * frame. The Escape key closes open panels one at a time in a fixed priority order, and opens the
 * exit panel when none is open. Other code reaches this object through getInstance to show the gem
 * popup, the rune-upgrade reward and a cloud loading overlay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainSceneMNG : MonoBehaviour {
	/// <summary>
	/// Filled lazily by getInstance from the scene rather than assigned in Awake.
	/// </summary>
	private static MainSceneMNG instance = null;

	/// <summary>
	/// Set once by updateInit after both data managers are loaded; it gates the per-frame icon
	/// refresh.
	/// </summary>
	public bool 				    bInit;
	public UILabel				labelLevelMax;
	public UILabel				labelLevelContinue;
	public UILabel				labelGoldContinue;
	public  GameObject          goIconChampion;
	public  GameObject          goIconQuest;
	public GameObject           goIconUpgrade;
	public GameObject           goPnlLoadTemp;
	public GameObject           goPnlUpgradeAd;
	public UISprite             spriteRuneUpgrade;
	public UILocalize           localizeRuneUpgrade;
	public GameObject           goPnlGetGem;
	public UILabel              labelGetGemValue;
	public GameObject			goSkipWave;
	public GameObject			goPnlChampSelect;
	public GameObject			goPnlChampStat;
	public GameObject			goPnlQuest;
	public GameObject			goPnlRuneUpgrade;
	public GameObject			goPnlInfo;

	public GameObject			goPnlSetting;

    public GameObject           goPnlNoUpgrade;

    public GameObject           goPnlExit;
    public GameObject goLoading;

    public PnlDailyReward pnlDailyReward;

	/// <summary>
	/// Returns the cached instance and searches the scene when the cache is null. Unity's null
	/// comparison also treats a destroyed object as null, so after a scene change the search runs
	/// again. It returns null in a scene without a MainSceneMNG, which PnlSelectChamp.afterViewedAD
	/// checks to pick which scene shows the gem popup.
	/// </summary>
	public static MainSceneMNG getInstance()
	{
		if (instance == null)
		{
			instance = FindObjectOfType<MainSceneMNG> ();
		}
		return instance;
	}

	void Awake()
	{
		// Starts the login as soon as the scene object wakes, before any Update runs.
		GPGMNG.Instance ().login ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Icons are only touched after init, because their notice checks read the loaded program
		// data.
		if (updateInit ())
		{
            

            goIconChampion.SetActive(ProgramDataMNG.getInstance().isAbleChampBuy());

            goIconQuest.SetActive(QuestMNG.getInstance().isNotice());

            goIconUpgrade.SetActive(RuneUIMNG.getInstance().isNotice());
		}
		// Runs every frame even before init, so Escape works while data is still loading.
		updateBackKey();
	}

	/// <summary>
	/// Its body runs only once, on the first frame where both managers report bInit. It returns
	/// whether init has happened.
	/// </summary>
	bool	updateInit()
	{
		if (!bInit && ProgramDataMNG.getInstance().bInit && DataMNG.getInstance().bInit)
		{
			labelLevelMax.text = ProgramDataMNG.getInstance().nLevelMax.ToString();

			int		level = ProgramDataMNG.getInstance().nLevelContinue;
			// A continue level of 0 hides the skip-wave option and leaves the continue labels
			// unset.
			if (level == 0)
			{
				goSkipWave.SetActive(false);
			}
			else
			{
				goSkipWave.SetActive(true);
				labelLevelContinue.text = level.ToString();
				// Continue gold is 15 plus count × gold for every wave before the continue level,
				// bounded by the wave list length. For example, level 3 with waves (count 10, gold
				// 2) and (count 5, gold 4) gives 15 + 20 + 20 = 55, and level 1 gives just 15.
				int nGold = 15;
				for (int i = 0; i < DataMNG.getInstance().listWave.Count && i < ProgramDataMNG.getInstance().nLevelContinue - 1; i++)
				{
					nGold += DataMNG.getInstance().listWave[i].nCount * DataMNG.getInstance().listWave[i].nGold;
				}
				// Stored on ProgramDataMNG as well as shown on the label.
				ProgramDataMNG.getInstance().nGoldContinue = nGold;
				labelGoldContinue.text = ProgramDataMNG.getInstance().nGoldContinue.ToString();
			}

			checkLanguage();

            // The reward check is a coroutine waiting on a web request, so init completes without
            // waiting for it.
            StartCoroutine(checkDailyReward());


            bInit = true;
		}
		return bInit;
	}

    /// <summary>
    /// Only shows the gem popup with the amount; it does not add gems, and callers such as
    /// afterViewedAD add them themselves.
    /// </summary>
    public void getGem(int nGem)
    {
        goPnlGetGem.SetActive(true);
        labelGetGemValue.text = nGem.ToString();
    }

    /// <summary>
    /// Collects every rune whose level is below 100, raises one of them by one and shows the reward
    /// panel for it. Int Random.Range excludes its upper bound, so each eligible index is equally
    /// likely.
    /// </summary>
    public void upgradeAd()
    {
        List<int> listOption = new List<int>();

        for (int i = 0; i < ProgramDataMNG.getInstance().listRuneLevel.Count; i++)
        {
            if (ProgramDataMNG.getInstance().listRuneLevel[i] < 100)
            {
                listOption.Add(i);
            }
        }

        int nSelect = listOption[Random.Range(0, listOption.Count)];

        Debug.Log(ProgramDataMNG.getInstance().listRuneLevel[nSelect]);
        ProgramDataMNG.getInstance().listRuneLevel[nSelect]++;
        Debug.Log(ProgramDataMNG.getInstance().listRuneLevel[nSelect]);

        setPnlUpgradeAd(nSelect);

        goPnlUpgradeAd.SetActive(true);

    }

    /// <summary>
    /// Maps rune index 0–11 to its sprite and localization key. Both key and value of the
    /// UILocalize are set so the text changes at once. Any other index leaves the panel as it was.
    /// </summary>
    void    setPnlUpgradeAd(int n)
    {
        if (n == 0)
        {
            //atk
            spriteRuneUpgrade.spriteName = "Rune_Attack";
            localizeRuneUpgrade.key = "atkRune";
            localizeRuneUpgrade.value = Localization.Get("atkRune");
        }
        else if (n == 1)
        {
            //spd
            spriteRuneUpgrade.spriteName = "Rune_AttackSpeed";
            localizeRuneUpgrade.key = "spdRune";
            localizeRuneUpgrade.value = Localization.Get("spdRune");
        }
        else if (n == 2)
        {
            //dfs
            spriteRuneUpgrade.spriteName = "Rune_Defnese";
            localizeRuneUpgrade.key = "dfsRune";
            localizeRuneUpgrade.value = Localization.Get("dfsRune");
        }
        else if (n == 3)
        {
            //cri
            spriteRuneUpgrade.spriteName = "Rune_CriRate";
            localizeRuneUpgrade.key = "criChanceRune";
            localizeRuneUpgrade.value = Localization.Get("criChanceRune");
        }
        else if (n == 4)
        {
            //cridmg
            spriteRuneUpgrade.spriteName = "Rune_CriDamage";
            localizeRuneUpgrade.key = "criDmgRune";
            localizeRuneUpgrade.value = Localization.Get("criDmgRune");
        }
        else if (n == 5)
        {
            //penet
            spriteRuneUpgrade.spriteName = "Rune_Pnentrate";
            localizeRuneUpgrade.key = "penetRune";
            localizeRuneUpgrade.value = Localization.Get("penetRune");
        }
        else if (n == 6)
        {
            //vamp
            spriteRuneUpgrade.spriteName = "Rune_LifeSteal";
            localizeRuneUpgrade.key = "lifeStealRune";
            localizeRuneUpgrade.value = Localization.Get("lifeStealRune");
        }
        else if (n == 7)
        {
            //cool
            spriteRuneUpgrade.spriteName = "Rune_CoolTime";
            localizeRuneUpgrade.key = "cooldownRune";
            localizeRuneUpgrade.value = Localization.Get("cooldownRune");
        }
        else if (n == 8)
        {
            //hp
            spriteRuneUpgrade.spriteName = "Rune_HpMax";
            localizeRuneUpgrade.key = "hpRune";
            localizeRuneUpgrade.value = Localization.Get("hpRune");
        }
        else if (n == 9)
        {
            //mp
            spriteRuneUpgrade.spriteName = "Rune_MpMax";
            localizeRuneUpgrade.key = "mpRune";
            localizeRuneUpgrade.value = Localization.Get("mpRune");
        }
        else if (n == 10)
        {
            //rhp
            spriteRuneUpgrade.spriteName = "Rune_HpRegen";
            localizeRuneUpgrade.key = "hpRegenRune";
            localizeRuneUpgrade.value = Localization.Get("hpRegenRune");
        }
        else if (n == 11)
        {
            //rmp
            spriteRuneUpgrade.spriteName = "Rune_MpRegen";
            localizeRuneUpgrade.key = "mpRegenRune";
            localizeRuneUpgrade.value = Localization.Get("mpRegenRune");
        }
    }

	/// <summary>
	/// Escape closes only the first open panel in this order, so popups such as daily reward,
	/// no-upgrade and gem close before the panels beneath them. When nothing is open it opens the
	/// exit panel, and a second press closes it.
	/// </summary>
	void	updateBackKey()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
            if(pnlDailyReward.gameObject.activeSelf)
            {
                pnlDailyReward.gameObject.SetActive(false);
            }
            else if (goPnlNoUpgrade.activeSelf)
            {
                goPnlNoUpgrade.SetActive(false);
            }
            else if (goPnlLoadTemp.activeSelf)
            {
                goPnlLoadTemp.SetActive(false);
            }
            else if (goPnlGetGem.activeSelf)
            {
                goPnlGetGem.SetActive(false);
            }
            else if (goPnlChampStat.activeSelf)
            {
                goPnlChampStat.SetActive(false);
            }
            else if (goPnlChampSelect.activeSelf)
            {
                goPnlChampSelect.SetActive(false);
            }
            else if (goPnlChampStat.activeSelf)
            {
                goPnlChampStat.SetActive(false);
            }
            else if (goPnlQuest.activeSelf)
            {
                goPnlQuest.SetActive(false);
            }
            else if (goPnlRuneUpgrade.activeSelf)
            {
                goPnlRuneUpgrade.SetActive(false);
            }
            else if (goPnlInfo != null && goPnlInfo.activeSelf)
            {
                Destroy(goPnlInfo);
            }
            else if (goPnlSetting.activeSelf)
            {
                goPnlSetting.SetActive(false);
            }
            else if (goPnlExit.activeSelf)
            {
                goPnlExit.SetActive(false);
            }
            else
            {
                goPnlExit.SetActive(true);
            }
		}
	}

    /// <summary>
    /// Shows the loading overlay; cloudProcessDone hides it again.
    /// </summary>
    public void cloudProcessStart()
    {
        goLoading.SetActive(true);
    }

    public void cloudProcessDone()
    {
        goLoading.SetActive(false);
    }

    /// <summary>
    /// Acts only on the first play (nPlayTimes 0), choosing Korean for a Korean system language and
    /// English for every other. Later plays keep whatever language is current.
    /// </summary>
    public void checkLanguage()
    {
        if (ProgramDataMNG.getInstance().nPlayTimes != 0)
        {
            return;
        }

        SystemLanguage  language = Application.systemLanguage;
        Debug.Log(language);

        if (language == SystemLanguage.Korean)
        {
            Localization.language = "한국어";
        }
        else
        {
            Localization.language = "English";
        }

    }

    /// <summary>
    /// Takes today's date from a web time service rather than the device clock, expecting a reply
    /// of year, month and day separated by spaces. A network error, empty or short reply,
    /// unparsable number or invalid date ends the coroutine with no reward.
    /// </summary>
    IEnumerator checkDailyReward()
    {
        //네트워크 웹페이지 연결
        WWW www = new WWW("http://time-server.example/time.php");
        yield return www;
        //웹페이지를 읽어온 문자열
        Debug.Log(www.text);


        if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(www.text))
        {
            yield break;
        }

        string[] datas = www.text.Split(' ');
        int nYear, nMonth, nDay;
        if (datas.Length < 3
            || !int.TryParse(datas[0], out nYear)
            || !int.TryParse(datas[1], out nMonth)
            || !int.TryParse(datas[2], out nDay))
        {
            yield break;
        }
        // These range checks keep the DateTime constructor from throwing on a bad reply;
        // DaysInMonth accounts for leap years.
        if (nYear < 1 || nYear > 9999 || nMonth < 1 || nMonth > 12
            || nDay < 1 || nDay > System.DateTime.DaysInMonth(nYear, nMonth))
        {
            yield break;
        }
        System.DateTime today = new System.DateTime(nYear, nMonth, nDay);
        if (today == System.DateTime.MinValue.Date)
        {
            yield break;
        }
        System.DateTime yesterday = today.AddDays(-1);
        // today minus yesterday is always exactly one day, so the test below grants the reward
        // once at least one calendar day has passed since the stored date. For example, stored day
        // 5 and today day 6 gives 1 day ≥ 1 day and a reward, while today day 5 gives 0 and none.
        System.TimeSpan    tempReward = today - yesterday;
        Debug.Log(today - ProgramDataMNG.getInstance().mTimeReward);
        Debug.Log(tempReward);
        Debug.Log(today - ProgramDataMNG.getInstance().mTimeReward > tempReward);
        if (today - ProgramDataMNG.getInstance().mTimeReward >= tempReward)
        {
            // Records today as the last reward date, so another check on the same day gives
            // nothing.
            ProgramDataMNG.getInstance().mTimeReward = today;
            giveReward();
        }
    }

    void    giveReward()
    {
        Debug.Log("reward");
        pnlDailyReward.openPnl();
    }

}
