/*
 * Runs one play session of a wave defence game. It spawns monsters from wave data on a timer,
 * tracks gold and the item slots that make up the champion's stats, and ends the run on monster
 * overflow, on timeout or on victory. Awake picks one of three starts: resume a save string from
 * PlayerPrefs, continue from a level kept in ProgramDataMNG, or begin fresh. Update then drives
 * the start countdown, spawning, alarms, popups and labels each frame. The static fPlaySpeed
 * scales the countdown and spawn timers, so 0 halts both, and every item gain, combination or
 * upgrade ends in setChampionStat.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SceneManagement;

public class GameMNG : MonoBehaviour
{
    public FinalTierMNG finalMNG;
    /// <summary>
    /// Item slots. An empty slot returns null from getItem(). Index order matters: new items fill
    /// the lowest empty index, and tempDataItem and listItemFinal store slots by the same index.
    /// </summary>
    public List<Place> listPlace;
    /// <summary>
    /// Live monsters. Reaching 50 of them ends the run in updateWave, and any left when the last
    /// wave's countdown ends cause a loss by time in startWave.
    /// </summary>
    public List<Monster> listMonster = new List<Monster>();
    public GameObject pnlNone;
    public PnlItemInfo pnlItemInfo;
    public BtnMakeCombination btnMakeCombination;
    public Champion mChampion;
    public UILabel labelGold;
    public UILabel labelRandomPrice;
    public UILabel labelCurrentWaveCount;
    public UILabel labelCurrentMonsterCount;
    public UpgradeMNG upgradeMNG;
    public PnlMNG pnlMNG;
    public MissionMNG missionMNG;
    public PnlPause pnlPause;
    public BtnSpeed btnSpeed;
    public GameObject goWaveStart;
    public UILabel labelWaveStart;
    public GameObject goPnlContinue;
    public GameObject goPnlContinueTempData;
    public GameObject goPrefabMissionInfo;
    public GameObject prefabPopupRpGold;
    /// <summary>
    /// True only while the current wave is still spawning; fWave accumulates only then.
    /// </summary>
    private bool bWave;
    /// <summary>
    /// Monsters spawned so far in the current wave; saved as tempWaveCount so a resumed wave spawns
    /// only the rest.
    /// </summary>
    private int nCount;
    /// <summary>
    /// Spawn timer. Each spawn subtracts fTick instead of resetting, so leftover time carries into
    /// the next interval.
    /// </summary>
    private float fWave;
    /// <summary>
    /// Integer speed multiplier: 1, 2 and 4 are the cycled speeds and 0 pauses. Being static, it
    /// persists across scene loads, so Awake sets it in each start path.
    /// </summary>
    public static int fPlaySpeed = 1;
    /// <summary>
    /// Number of the next wave to start. startWave loads getWave(nWave - 1) and then increments, so
    /// after wave 1 starts nWave is 2 and the label reads "Wave 1".
    /// </summary>
    public int nWave = 1;
    /// <summary>
    /// Seconds between spawns, taken from the current wave's fTerm.
    /// </summary>
    private float fTick = 1.0f;
    /// <summary>
    /// Countdown until the next startWave. While a wave spawns it is parked at 99, and updateWave
    /// sets it to fNextWave after the last spawn.
    /// </summary>
    public float fStartWave = 5f;
    public int nGold = 15;
    /// <summary>
    /// Cost of a random tier-one item, also stored as the price on each slot it fills; combinations
    /// sum these prices.
    /// </summary>
    private int nRandomPrice = 15;
    public  UILabel labelHp;
    public  UILabel labelMp;
    public UISprite spriteHp;
    public UISprite spriteMp;
    public GameObject goTimeLeft;
    public UILabel labelTimeLeft;
    /// <summary>
    /// Current wave data. It is null before the first wave and after continueGame, which makes
    /// updateWave do nothing until startWave runs.
    /// </summary>
    private WaveData mWave;
    /// <summary>
    /// Item chosen through selectItem; isCombinationAble(list, combination) counts it before
    /// searching the slots.
    /// </summary>
    private Item itemSelect;
    /// <summary>
    /// Box created on every fifth wave; removeBox, continueGame and startTempData destroy it.
    /// </summary>
    private RpBox mRpBox;
    /// <summary>
    /// RP balance, compared against each listBtnRpBuy price for the alarm and saved in tempData.
    /// </summary>
    public int nRp;
    /// <summary>
    /// Set by continueGame; once true, the next gameOver goes straight to results instead of
    /// offering another continue.
    /// </summary>
    public bool bContinue;
    public bool bClear;
    public GameObject goPnlClear;
    public GameObject goPrefabNumberDamage;
    public GameObject goCameraUI;
    public List<BtnRpBuy> listBtnRpBuy;
    public GameObject goAlarmRp;
    public GameObject goEnemyInfo;
    public UILabel labelEnemyInfo;
    public UILabel labelGem;
    public AudioClip mClipGetItem;
    public AudioClip mClipGetItemCombine;
    public AudioClip mClipGetItemFinal;
    public List<GameObject> listChampPrefab;
    public List<GameObject> listChampImage;
    public List<UISprite> listSkillBtnSprite;
    public List<PopupMissionClear> listPopupMissionClear = new List<PopupMissionClear>();
    public List<PopupRpGold> listPopupRpGold = new List<PopupRpGold>();
    public UILabel labelMissionClear;
    public GameObject goMissionClear;
    public PausePopupViewHelp mPopupHelp;


    /// <summary>
    /// Index into DataMNG.listChampion and listChampImage for the champion in play.
    /// </summary>
    int nChamp;
    static GameMNG instance;
    /// <summary>
    /// Finds the scene's GameMNG on first call and caches it for later calls.
    /// </summary>
    public static GameMNG getInstance()
    {
        if (instance == null)
        {
            instance = GameObject.FindObjectOfType<GameMNG>();
        }

        return instance;
    }



    
    /// <summary>
    /// All three start paths create the champion before the shared tail, because setChampionStat
    /// dereferences mChampion. In the resume path, loadTempChamp does this inside loadPlayingData.
    /// </summary>
    void Awake()
    {
        Screen.SetResolution(720, 1280, true);

        // Gems earned this run start at zero; the resume path overwrites this from tempGemGet.
        ProgramDataMNG.getInstance().nGemGet = 0;

        nChamp = ProgramDataMNG.getInstance().nChampSelect;

		// A non-empty tempData marks an unfinished saved run. Speed stays 0 until the player
		// confirms on the panel, where startTempData sets it to 1.
		if (PlayerPrefs.GetString ("tempData") != string.Empty) {
            GameMNG.fPlaySpeed = 0;
            loadPlayingData(PlayerPrefs.GetString("tempData"));
            goPnlContinueTempData.SetActive(true);
        }
        else if (ProgramDataMNG.getInstance().bContinue)
        {
            initChampion();
            GameMNG.fPlaySpeed = 0;
            // Resumes after level L with nWave = L + 1, so the next startWave loads getWave(L).
            // The info label is filled from getWave(L - 1); for L = 10 that is index 9, and the
            // next wave is index 10.
            nWave = ProgramDataMNG.getInstance().nLevelContinue + 1;
            nGold = ProgramDataMNG.getInstance().nGoldContinue;
            setLabelEnemyInfo(DataMNG.getInstance().getWave(nWave - 2));
            goPnlContinue.SetActive(true);
        }
        else
        {
            initChampion();
            GameMNG.fPlaySpeed = 1;
        }

        // The first ever play opens the help popup and pauses, overriding whatever speed the start
        // path chose.
        if (ProgramDataMNG.getInstance().nPlayTimes == 0)
        {
            mPopupHelp.openPopup();
            GameMNG.fPlaySpeed = 0;
        }
        // The play count is raised and saved at once, so the help popup shows only on the first
        // session even if this run is abandoned.
        ProgramDataMNG.getInstance().nPlayTimes++;
        ProgramDataMNG.getInstance().saveData();
        setChampionStat();
        upgradeMNG.setPnlData();
        SoundMNG.getInstance().bgmAudio.Play();
        SoundMNG.getInstance().bgmAudioOver.Stop();
        // Clears the death-cause flags left from an earlier run; startWave and gameOver set them
        // again.
        ProgramDataMNG.getInstance().bDeathByTime = false;
        ProgramDataMNG.getInstance().bDeathByHp = false;
        
    }

    /// <summary>
    /// Instantiates a copy of the selected champion prefab and keeps the prefab in mOrg, which
    /// saveTempChamp compares by reference to recover the index. The champion needs at least two
    /// skill sprites for the two buttons.
    /// </summary>
    void initChampion()
    {
        GameObject go = Instantiate(DataMNG.getInstance().listChampion[nChamp].gameObject);

        mChampion = go.GetComponent<Champion>();
        mChampion.mOrg = DataMNG.getInstance().listChampion[nChamp];

        mChampion.init();
        listSkillBtnSprite[0].spriteName = mChampion.listSkillSprite[0].name;
        listSkillBtnSprite[1].spriteName = mChampion.listSkillSprite[1].name;

        listChampImage[nChamp].SetActive(true);
    }

    /// <summary>
    /// Order matters here. The countdown may start a wave and set mWave before updateWave runs in
    /// the same frame, and refresh runs last so the labels show this frame's gold, HP and counts.
    /// </summary>
    void Update()
    {
        updateStartWave();
        updateWave();
        updateRpAlarm();
        updateMission();
        UpdateRpGold();

        refresh();       
    }

    void updateStartWave()
    {
        // Scaled by fPlaySpeed, so the countdown stops at speed 0 and runs four times as fast at
        // speed 4.
        fStartWave -= Time.deltaTime * fPlaySpeed;

        if (fStartWave > 0)
        {
            // Shows the whole seconds left plus one: 4.3 shows "5s" and 0.2 shows "1s".
            labelTimeLeft.text  = ((int)fStartWave + 1).ToString() + "s";
        }
        else if(fStartWave < 0)
        {            
            // startWave either parks fStartWave at 99 or ends the run, so this branch does not
            // keep firing every frame while a wave is active.
            startWave();

            goTimeLeft.SetActive(false);
        }
    }

    /// <summary>
    /// Spawns at most one monster per frame. A long frame leaves the backlog in fWave, which then
    /// spawns one monster per following frame.
    /// </summary>
    void updateWave()
    {
        if (mWave == null)
        {
            return;
        }

        if (bWave)
        {
            fWave += Time.deltaTime * fPlaySpeed;
        }

        // With fTick 0.5 and 0.7 accumulated, one monster spawns and 0.2 is carried over.
        if (fWave > fTick && nCount < mWave.getCount())
        {
            fWave -= fTick;
            makeMonster();

            // Checked right after adding, so the 50th live monster ends the run. Clearing
            // bDeathByHp records that this loss is not from HP.
            if (listMonster.Count >= 50)
            {
                ProgramDataMNG.getInstance().bDeathByHp = false;
                gameOver();
            }

            nCount++;

            // After the last spawn, the countdown shows again with the wave's fNextWave, and
            // accumulation stops until the next startWave.
            if (nCount == mWave.getCount())
            {
                goTimeLeft.SetActive(true);
                fStartWave = mWave.fNextWave;
                bWave = false;
            }
        }
    }

    /// <summary>
    /// Shows HP and MP without truncation, while the maxima are rounded to whole numbers; refresh
    /// writes the same labels with truncated values.
    /// </summary>
    void updateHpMp()
    {
        labelHp.text = mChampion.fHP.ToString() + "/" + mChampion.fHpMax.ToString("0");
        labelMp.text = mChampion.fMP.ToString() + "/" + mChampion.fMpMax.ToString("0");
    }

    /// <summary>
    /// The wave data builds the monster; this list then tracks it until deleteMonster removes it.
    /// </summary>
    void makeMonster()
    {
        Monster mon = mWave.makeMonster();

        listMonster.Add(mon);
    }

    /// <summary>
    /// Rebuilds one saved monster. Fields 0-5 are max HP, HP, defence, attack, speed and gold; 6 is
    /// the type, 7 the boss flag, 8-10 position and direction. Boss monsters always use prefab type
    /// 5, whatever type was stored. Defence is truncated to int for init.
    /// </summary>
    void makeMonster(string[] arrData)
    {
        double fHpMax = double.Parse(arrData[0], CultureInfo.InvariantCulture);
        double fHp = double.Parse(arrData[1], CultureInfo.InvariantCulture);
        float  fDefence = float.Parse(arrData[2], CultureInfo.InvariantCulture);
        double nAttack = double.Parse(arrData[3], CultureInfo.InvariantCulture);
        float  fSpeed = float.Parse(arrData[4], CultureInfo.InvariantCulture);
        int   nGold = int.Parse(arrData[5]);
        float fPosX = float.Parse(arrData[8], CultureInfo.InvariantCulture);
        float fPosY = float.Parse(arrData[9], CultureInfo.InvariantCulture);
        int nDirection = int.Parse(arrData[10]);

        bool bBoss = bool.Parse(arrData[7]);
        int nType = int.Parse(arrData[6]);
        if (bBoss)
        {
            nType = (int)WaveData.Type.Boss;
        }

        Monster mon = makeMonsterCopy(nType);
        mon.init(this, fHpMax, (int)fDefence, nAttack, fSpeed, nGold, bBoss, nType);
        // Set after init so the saved HP replaces whatever value init gave.
        mon.fHP = fHp;
        mon.nDirection = nDirection;

        mon.transform.position = new Vector3(fPosX, fPosY, 0);
        listMonster.Add(mon);
    }

    /// <summary>
    /// Instantiates the minion prefab at index nType, so every type value, including the Boss enum
    /// value, must be a valid index into listPrefabMinion.
    /// </summary>
    Monster makeMonsterCopy(int nType)
    {
        GameObject go = Instantiate(ResourceMNG.getInstance().listPrefabMinion[nType]);

        return go.GetComponent<Monster>();
    }

    /// <summary>
    /// Puts the given item's GameObject into the first empty slot at price nRandomPrice and
    /// recomputes stats. It returns false and changes nothing when every slot is full. Unlike
    /// makeItem, it neither charges gold nor counts the quest type.
    /// </summary>
    public bool getItem(Item item)
    {
        List<Place> listEmptyPlace = getEmptyPlaceList();

        if (listEmptyPlace.Count == 0)
        {
            return false;
        }
        else
        {
            
            listEmptyPlace[0].setItem(item.gameObject, nRandomPrice);
            if (ProgramDataMNG.getInstance().soundOnOff == true)
            {
                GameObject prefabAudio = Instantiate(ResourceMNG.getInstance().prefabAudioSourceHit);
                AudioSource tempHitAudio = prefabAudio.GetComponent<AudioSource>();
                tempHitAudio.clip = mClipGetItem;
                tempHitAudio.Play();
            }
            setChampionStat();
            return true;
        }
    }

    /// <summary>
    /// Buys one random tier-one item by weight. The gold check and makeItem's failure both return
    /// before the deduction at the end. When gold is short, only a failure sound plays.
    /// </summary>
    public void getRandom()
    {
        if (nGold < nRandomPrice)
        {
            if (ProgramDataMNG.getInstance().soundOnOff == true)
            {
                GameObject prefabAudio = Instantiate(ResourceMNG.getInstance().prefabAudioSourceHit);
				prefabAudio.GetComponent<AudioSourceDestoryer>().fUpdate = 3f;
                AudioSource tempHitAudio = prefabAudio.GetComponent<AudioSource>();
                tempHitAudio.clip = DataMNG.getInstance().mClipDisable;
                tempHitAudio.Play();
            }
            return;
        }            

        // Each prefab's nRate is its weight; the sum is the range for the roll.
        List<GameObject> listItemTierOne = ResourceMNG.getInstance().listItemTierOne;
        List<int> listRate = new List<int>();

        int nRate = 0;
        for (int i = 0; i < listItemTierOne.Count; i++)
        {
            int n = listItemTierOne[i].GetComponent<ItemTierOne>().nRate;

            listRate.Add(n);
            nRate += n;
        }

        // Integer Random.Range excludes the upper bound. With weights 50, 30, 20 the roll is
        // 0..99; a roll of 65 passes the running total 50 and falls under 80, which picks index 1.
        int nRandom = Random.Range(0, nRate);
        nRate = 0;
        for (int i = 0; i < listRate.Count; i++)
        {
            nRate += listRate[i];

            if (nRandom < nRate)
            {
                if (false == makeItem(i))
                {
                    if (ProgramDataMNG.getInstance().soundOnOff == true)
                    {
                        GameObject prefabAudio = Instantiate(ResourceMNG.getInstance().prefabAudioSourceHit);
						prefabAudio.GetComponent<AudioSourceDestoryer>().fUpdate = 3f;
                        AudioSource tempHitAudio = prefabAudio.GetComponent<AudioSource>();
                        tempHitAudio.clip = DataMNG.getInstance().mClipDisable;
                        tempHitAudio.Play();
                    }
                    return;
                }
                break;
            }
        }
        nGold -= nRandomPrice;
    }

    /// <summary>
    /// Places the tier-one prefab at nItem into the first empty slot, adds its type to the quest
    /// counters, plays the pickup sound and recomputes stats. It returns false, after a failure
    /// sound, when no slot is free.
    /// </summary>
    bool makeItem(int nItem)
    {
        List<Place> listEmptyPlace = getEmptyPlaceList();

        if (listEmptyPlace.Count == 0)
        {
            if (ProgramDataMNG.getInstance().soundOnOff == true)
            {
                GameObject prefabAudio = Instantiate(ResourceMNG.getInstance().prefabAudioSourceHit);
				prefabAudio.GetComponent<AudioSourceDestoryer>().fUpdate = 3f;
                AudioSource tempHitAudio = prefabAudio.GetComponent<AudioSource>();
                tempHitAudio.clip = DataMNG.getInstance().mClipDisable;
                tempHitAudio.Play();
            }
            return false;
        }
        else
        {
            listEmptyPlace[0].setItem(ResourceMNG.getInstance().listItemTierOne[nItem], nRandomPrice);

            addItemTypeCount(ResourceMNG.getInstance().listItemTierOne[nItem].GetComponent<Item>().mType);

            if (ProgramDataMNG.getInstance().soundOnOff == true)
            {
                GameObject prefabAudio = Instantiate(ResourceMNG.getInstance().prefabAudioSourceHit);
                AudioSource tempHitAudio = prefabAudio.GetComponent<AudioSource>();
                tempHitAudio.clip = mClipGetItem;
                tempHitAudio.Play();
            }
            setChampionStat();

            return true;
        }
    }

    /// <summary>
    /// Empty slots in slot order. Callers take element 0, so new items always fill the lowest free
    /// index.
    /// </summary>
    List<Place> getEmptyPlaceList()
    {
        List<Place> list = new List<Place>();

        for (int i = 0; i < listPlace.Count; i++)
        {
            if (listPlace[i].getItem() == null)
            {
                list.Add(listPlace[i]);
            }
        }

        return list;
    }

    /// <summary>
    /// Either ends the run or starts the next wave. Past the last wave, leftover monsters mean a
    /// loss by time and an empty field means a clear. Otherwise it loads the wave, shows the banner
    /// and info, handles the RP box, advances nWave, updates the highest-wave quest and saves.
    /// </summary>
    public void startWave()
    {
        // After a clear, each later countdown end just returns here.
        if(bClear)
        {
            return;
        }

        // nWave is the wave about to start. With nLastWave 30, wave 30 starting makes nWave 31,
        // and the next countdown end reaches this branch.
        if (nWave > ProgramDataMNG.getInstance().nLastWave)
        {
            if(listMonster.Count > 0)
            {
                ProgramDataMNG.getInstance().bDeathByTime = true;
                // As while a wave spawns, 99 keeps the stopped countdown from ending the run again.
                fStartWave = 99;
                gameOver();
                return;
            }
            else
            {
                bClear = true;
                goPnlClear.SetActive(true);
                SoundMNG.getInstance().bgmAudio.Stop();
                SoundMNG.getInstance().bgmAudioVictory.Play();
                
                return;
            }            
        }

        // getWave is zero-based, so wave number nWave is at index nWave - 1.
        mWave = DataMNG.getInstance().getWave(nWave-1);
        // Runs before nWave is incremented, so addGemGet sees the number of the wave now starting.
        addGemGet();

        // Hidden then refilled with the starting wave's stats by setLabelEnemyInfo, which turns it
        // back on.
        goEnemyInfo.SetActive(false);
        setLabelEnemyInfo(mWave);
        fTick = mWave.fTerm;

        goWaveStart.SetActive(true);
        labelWaveStart.text = nWave + " WAVE START!";

        // A box appears on waves 5, 10, 15 and so on, but not on the last wave. With nLastWave 30,
        // boxes come on 5 through 25.
        if (nWave % 5 == 0 && nWave < ProgramDataMNG.getInstance().nLastWave)
        {
            GameObject boxprefab = Instantiate(ResourceMNG.getInstance().prefabRpBox);
            mRpBox = boxprefab.GetComponent<RpBox>();
            mRpBox.init(nWave);
        }
        else
        {
            // Any box from the previous multiple-of-five wave is removed when the next other wave
            // starts.
            removeBox();
        }

        if (mWave == null)
        {
            return;
        }


        // Gives the wave this manager, which its makeMonster path receives.
        mWave.setGame(this);

        // Parks the countdown while this wave spawns; updateWave replaces it with fNextWave after
        // the last spawn.
        fStartWave = 99;
        nCount = 0;
        nWave++;
        bWave = true;

        // Quest counter 6 keeps the highest wave number started; nWave - 1 is the wave that just
        // began.
        if (ProgramDataMNG.getInstance().listQuestCount[6] < nWave -1)
        {
            ProgramDataMNG.getInstance().listQuestCount[6] = nWave - 1;
        }
        // Saving at every wave start means a quit mid-wave resumes from this wave.
        savePlayingData();
        ProgramDataMNG.getInstance().saveData();
    }

    /// <summary>
    /// Gem reward for starting a wave, using integer division: waves 2 to 19 give 2, waves 20 to 39
    /// give 3, and wave 45 gives 4. Wave 1 gives nothing.
    /// </summary>
    void addGemGet()
    {
        if(nWave == 1)
        {
            return;
        }
        ProgramDataMNG.getInstance().nGemGet += nWave / 20 + 2;
    }

    /// <summary>
    /// Subtracts the damage from HP as given; no death check happens here.
    /// </summary>
    public void dealDamage(int nDamage)
    {
        mChampion.fHP -= nDamage;
    }

    /// <summary>
    /// Damage effects are unparented first so that destroying the monster does not destroy them
    /// with it. A death prefab for the monster's type is then spawned where it stood, and removal
    /// from listMonster lowers the count that the 50 limit and the clear check use.
    /// </summary>
    public void deleteMonster(Monster monster)
    {
        for(int i = 0; i < monster.listEffectDamage.Count; i++)
        {
            if(monster.listEffectDamage[i] != null)
            {
                monster.listEffectDamage[i].transform.parent = null;
            }
        }
        Instantiate(ResourceMNG.getInstance().listPrefabMinionDead[monster.nType], monster.gameObject.transform.position, new Quaternion(0, 0, 0, 0));
        Destroy(monster.gameObject);
        listMonster.Remove(monster);
    }

    /// <summary>
    /// Stores the chosen item for the two-argument isCombinationAble.
    /// </summary>
    public void selectItem(Item itemOrg, Item itemSelect)
    {
        this.itemSelect = itemSelect;
        showCombination(itemOrg);
    }

    void showCombination(Item itemOrg)
    {
        pnlNone.SetActive(false);
    }

    public void setResultItem()
    {
    }


    /// <summary>
    /// Combines whatever items sit in the drop zones: their prices are summed and the items are
    /// removed from the slots. A tier 6 result goes to finalMNG; any other result takes the first
    /// empty slot, which may be one just freed, and carries the summed price. Two 15-gold items
    /// give a 30-gold result. A null combination does nothing.
    /// </summary>
    public void makeCombination(Combination combination, List<DropZone> listDropZone)
    {
        if (combination != null)
        {
            int nPrice = 0;
            for (int i = 0; i < listDropZone.Count; i++)
            {
                if (listDropZone[i].mItem != null)
                {
                    nPrice += listDropZone[i].mItem.nPrice;
                    removeItem(listDropZone[i].mItem);
                }
            }


            if (combination.itemDone.nTier == 6)
            {
                finalMNG.addItem(combination.itemDone);
                setChampionStat();
            }
            else
            {

                for (int i = 0; i < listPlace.Count; i++)
                {
                    if (listPlace[i].getItem() == null)
                    {
                        listPlace[i].setItem(combination.itemDone.gameObject, nPrice);
                        Debug.Log(combination.itemDone.mType);
                        break;
                    }
                }

                if (ProgramDataMNG.getInstance().soundOnOff == true)
                {
                    GameObject preafbSoundHit = Instantiate(ResourceMNG.getInstance().prefabAudioSourceHit);
                    AudioSource audio = preafbSoundHit.GetComponent<AudioSource>();
                    audio.clip = mClipGetItemCombine;
                    audio.Play();
                }

                setChampionStat();
                
            }
        }
    }


    /// <summary>
    /// Matches each ingredient by itemOrg to a distinct slot item and consumes them. For
    /// ingredients A and A, the first pass takes the first A; the second pass skips that item and
    /// takes the next A. Missing ingredients are not checked here; isCombinationAble(combination)
    /// runs the same matching as the test.
    /// </summary>
    public void makeCombination(Combination combination)
    {
        List<Item> listItem = new List<Item>();
        for (int i = 0; i < combination.listItem.Count; i++)
        {
            for (int j = 0; j < listPlace.Count; j++)
            {
                if (listPlace[j].mItem != null && combination.listItem[i].itemOrg == listPlace[j].mItem.itemOrg)
                {
                    bool bPut = false;
                    for (int k = 0; k < listItem.Count; k++)
                    {
                        if (listPlace[j].mItem == listItem[k])
                        {
                            bPut = true;
                        }
                    }

                    if (bPut == false)
                    {
                        listItem.Add(listPlace[j].mItem);
                        break;
                    }
                }
            }
        }

        // The result's price is the sum of the consumed items' prices, so value carries forward
        // through tiers.
        int nPrice = 0;

        for (int i = 0; i < listItem.Count; i++)
        {
            nPrice += listItem[i].nPrice;
            removeItem(listItem[i]);
        }




        if (combination.itemDone.nTier == 6)
        {
            finalMNG.addItem(combination.itemDone);
            setChampionStat();
        }
        else
        {            
            for (int i = 0; i < listPlace.Count; i++)
            {
                if (listPlace[i].getItem() == null)
                {
                    listPlace[i].setItem(combination.itemDone.gameObject, nPrice);
                    addItemTypeCount(combination.itemDone.mType);
                    break;
                }
            }            

            if (ProgramDataMNG.getInstance().soundOnOff == true)
            {
                GameObject preafbSoundHit = Instantiate(ResourceMNG.getInstance().prefabAudioSourceHit);
                AudioSource audio = preafbSoundHit.GetComponent<AudioSource>();
                audio.clip = mClipGetItemCombine;
                audio.Play();
            }

            setChampionStat();
            
        }
    }

    /// <summary>
    /// Fills the caller's list with the items that would be consumed and reports whether every
    /// ingredient found one. Ingredients are compared with getOrg() by reference. The selected item
    /// covers the first ingredient it matches, and the slot search then skips that ingredient.
    /// itemSelect must already be set through selectItem.
    /// </summary>
    public bool isCombinationAble(List<Item> listItemCombination, Combination combination)
    {
        for (int i = 0; i < combination.listItem.Count; i++)
        {
            if (combination.listItem[i] == itemSelect.getOrg())
            {
                bool bPut = false;
                for (int j = 0; j < listItemCombination.Count; j++)
                {
                    if (listItemCombination[j] == itemSelect)
                    {
                        bPut = true;
                        break;
                    }
                }

                if (bPut == false)
                {
                    listItemCombination.Add(itemSelect);
                    // The selected item fills this ingredient, so the slot search below is skipped
                    // for it.
                    continue;
                }
            }

            for (int j = 0; j < listPlace.Count; j++)
            {
                if (listPlace[j].getItem() != null && combination.listItem[i] == listPlace[j].getItem().getOrg())
                {
                    bool bPut = false;
                    // The membership check keeps one slot item from filling two ingredients,
                    // including the selected item when it also sits in a slot.
                    for (int k = 0; k < listItemCombination.Count; k++)
                    {
                        if (listItemCombination[k] == listPlace[j].getItem())
                        {
                            bPut = true;
                        }                            
                    }

                    if (bPut == false)
                    {
                        listItemCombination.Add(listPlace[j].getItem());
                        break;
                    }                    
                }                
            }            
        }

        // True only when each ingredient got its own item; any entries already in the passed list
        // count too.
        if (listItemCombination.Count == combination.listItem.Count)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// The same matching as makeCombination(combination), without the selected item. An empty
    /// ingredient list returns false because of the Count &gt; 0 test.
    /// </summary>
    public bool isCombinationAble(Combination combination)
    {
        List<Item> listItemCombination = new List<Item>();
        for (int i = 0; i < combination.listItem.Count; i++)
        {
            for (int j = 0; j < listPlace.Count; j++)
            {
                if(listPlace[j].mItem != null && combination.listItem[i].itemOrg == listPlace[j].mItem.itemOrg)
                {
                    bool bPut = false;
                    for(int k = 0; k < listItemCombination.Count; k++)
                    {
                        if(listPlace[j].mItem == listItemCombination[k])
                        {
                            bPut = true;
                        }
                    }

                    if (bPut == false)
                    {
                        listItemCombination.Add(listPlace[j].mItem);
                        break;
                    }
                    
                }
            }
        }

        if (combination.listItem.Count > 0 && combination.listItem.Count == listItemCombination.Count)
        {
            return true;
        }

        return false;
    }


    public void criticalCooldown()
    {        
    }

    

    /// <summary>
    /// Destroys the item's GameObject and clears every slot holding it, setting its price to 0.
    /// </summary>
    public void removeItem(Item item)
    {
        for (int i = 0; i < listPlace.Count; i++)
        {
            if (listPlace[i].getItem() == item)
            {
                Destroy(listPlace[i].getItem().gameObject);
                listPlace[i].setItem(null, 0);
            }
        }
    }

    /// <summary>
    /// Rebuilds all champion stats from scratch while keeping the HP and MP fractions. If HP is 50
    /// of 100 and items raise the maximum to 150, HP becomes 75. The order is: reset, per-slot
    /// items, final-tier items, MP regen from the upgrade level, then setStatFinal.
    /// </summary>
    public void setChampionStat()
    {
        double fHpPercent = mChampion.fHP / mChampion.fHpMax;
        float fMpPercent = mChampion.fMP / mChampion.fMpMax;
        mChampion.setStatInit();

        for (int i = 0; i < listPlace.Count; i++)
        {

            if ( listPlace[i].getItem() != null)
            {
                // Items refresh their upgrade-scaled values before setStat reads them. setStat is
                // called for empty slots too, with null.
                listPlace[i].getItem().updateUpgrade();
            }
            mChampion.setStat(listPlace[i].getItem());
        }

        finalMNG.setStat(mChampion);
        finalMNG.refresh();

        // Added after the items and final-tier items but before setStatFinal, so the final step
        // sees it.
        mChampion.fMpRegen += upgradeMNG.nLevelMpRegen;
        mChampion.setStatFinal();

        mChampion.fHP = mChampion.fHpMax * fHpPercent;
        mChampion.fMP = mChampion.fMpMax * fMpPercent;
        pnlMNG.pnlChampionInfo.setChampion();
        pnlItemInfo.setItem(pnlItemInfo.itemSelect, false);

    }

    /// <summary>
    /// Cycles 1, 2, 4 and back to 1. At 0, while paused, nothing changes.
    /// </summary>
    public static void changePlaySpeed()
    {
        if (GameMNG.fPlaySpeed == 1)
        {
            GameMNG.fPlaySpeed = 2;
        }
        else if (GameMNG.fPlaySpeed == 2)
        {
            GameMNG.fPlaySpeed = 4;

        }
        else if (GameMNG.fPlaySpeed == 4)
        {
            GameMNG.fPlaySpeed = 1;
        }

    }

    /// <summary>
    /// Opens the info panel on the item's original, not on the slot instance.
    /// </summary>
    public void setItemInfo(Item item)
    {
        pnlMNG.opnePnl(pnlItemInfo.gameObject);
        pnlItemInfo.setItem(item.itemOrg, false);
    }

   
    /// <summary>
    /// HP and MP are truncated for the labels, and the fill bars use the raw fractions. The wave
    /// label shows nWave - 1 because nWave names the next wave: after wave 3 starts it reads "Wave
    /// 3/30" when nLastWave is 30.
    /// </summary>
    public void refresh()
    {
        labelGold.text = nGold.ToString();
        labelRandomPrice.text = nRandomPrice.ToString();
        labelHp.text  = ((int)mChampion.fHP).ToString() + "/" + mChampion.fHpMax.ToString("0");
        labelMp.text  = ((int)mChampion.fMP).ToString() + "/" + mChampion.fMpMax.ToString("0");

        spriteHp.fillAmount = (float)(mChampion.fHP / mChampion.fHpMax);
        spriteMp.fillAmount = mChampion.fMP / mChampion.fMpMax;
        labelCurrentWaveCount.text = "Wave " + (nWave-1).ToString() + "/" + ProgramDataMNG.getInstance().nLastWave;
        labelCurrentMonsterCount.text = listMonster.Count.ToString() + "/50";
        labelGem.text = ProgramDataMNG.getInstance().nDiamond.ToString();
    }

    public void addGold(int nGold)
    {
        this.nGold += nGold;
    }



    /// <summary>
    /// The &amp;&amp; short-circuits, so upgradeMNG.upgradeInGame runs only when affordable, and
    /// gold is taken only if it reports success.
    /// </summary>
    public bool upgradeIngame(BtnUpgrade.TypeUpgrade type, int nPrice)
    {
        if (nGold >= nPrice && upgradeMNG.upgradeInGame(type) )
        {
            nGold -= nPrice;
            setChampionStat();
            return true;
        } 
        return false;
    }

    /// <summary>
    /// The first loss pauses, switches music and offers a continue. Clearing tempData means
    /// quitting now will not resume the lost run, and OnApplicationQuit skips saving while that
    /// panel is open. A loss after a continue goes to results, recorded as death by time.
    /// </summary>
    public void gameOver()
    {
        Debug.Log(bContinue);
        if(bContinue)
        {            
            ProgramDataMNG.getInstance().bDeathByTime = true;
            showResult();
        }
        else
        {
            GameMNG.fPlaySpeed = 0;
            SoundMNG.getInstance().bgmAudio.Stop();
            SoundMNG.getInstance().bgmAudioOver.Play();
            pnlMNG.opnePnl(pnlMNG.goContinue);
            PlayerPrefs.SetString("tempData", string.Empty);
           
        }
    }

    /// <summary>
    /// Copies end-of-run stats, final-tier counts and slot contents into ProgramDataMNG, then
    /// raises the best wave if beaten. nWave - 1 is the last wave started.
    /// </summary>
    void setLast()
    {
        setLastStat();
        setLastFinal();
        setLastItem();

        if (ProgramDataMNG.getInstance().nLevelMax < nWave -1)
        {
            ProgramDataMNG.getInstance().nLevelMax = nWave -1;
        }
        ProgramDataMNG.getInstance().nFinalWave = nWave -1;
        ProgramDataMNG.getInstance().saveData();
    }

    /// <summary>
    /// The indexes 0 to 20 are a fixed order that readers of listGameStat depend on; listGameStat
    /// needs at least 21 entries.
    /// </summary>
    void setLastStat()
    {
        ProgramDataMNG.getInstance().listGameStat[0] = mChampion.nAttack;
        ProgramDataMNG.getInstance().listGameStat[1] = mChampion.fAttackSpeed;
        ProgramDataMNG.getInstance().listGameStat[2] = mChampion.fDefence;
        ProgramDataMNG.getInstance().listGameStat[3] = mChampion.fCriticalRate;
        ProgramDataMNG.getInstance().listGameStat[4] = mChampion.fCriticalDamage;
        ProgramDataMNG.getInstance().listGameStat[5] = mChampion.fPenetrate;
        ProgramDataMNG.getInstance().listGameStat[6] = mChampion.fVampiric;
        ProgramDataMNG.getInstance().listGameStat[7] = mChampion.fSkillCooldown;
        ProgramDataMNG.getInstance().listGameStat[8] = mChampion.fHpMax;
        ProgramDataMNG.getInstance().listGameStat[9] = mChampion.fMpMax;
        ProgramDataMNG.getInstance().listGameStat[10] = mChampion.fHpRegen;
        ProgramDataMNG.getInstance().listGameStat[11] = mChampion.fMpRegen;
        ProgramDataMNG.getInstance().listGameStat[12] = mChampion.fBossDamage;
        ProgramDataMNG.getInstance().listGameStat[13] = mChampion.fSlow;
        ProgramDataMNG.getInstance().listGameStat[14] = mChampion.fAdditionalFiveSeconds;
        ProgramDataMNG.getInstance().listGameStat[15] = mChampion.fSplash;
        ProgramDataMNG.getInstance().listGameStat[16] = mChampion.fReflect;
        ProgramDataMNG.getInstance().listGameStat[17] = mChampion.fDeath;
        ProgramDataMNG.getInstance().listGameStat[18] = mChampion.fNoDamage;
        ProgramDataMNG.getInstance().listGameStat[19] = mChampion.fCriticalMpRegen;
        ProgramDataMNG.getInstance().listGameStat[20] = mChampion.fDotDamage;
    }

    /// <summary>
    /// Index-aligned copy, so listFinalCount needs at least as many entries as listFinalSlot.
    /// </summary>
    void setLastFinal()
    {
        for (int i = 0; i < finalMNG.listFinalSlot.Count; i++)
        {
            ProgramDataMNG.getInstance().listFinalCount[i] = finalMNG.listFinalSlot[i].nCount;
        }
    }

    /// <summary>
    /// Stores each slot's original item, or null for an empty slot, at the slot's index.
    /// </summary>
    void setLastItem()
    {
        for (int i = 0; i < listPlace.Count; i++)
        {
            if(listPlace[i].mItem != null)
            {
                ProgramDataMNG.getInstance().listItemFinal[i] = listPlace[i].mItem.itemOrg;
            }
            else
            {
                ProgramDataMNG.getInstance().listItemFinal[i] = null;
            }
        }
    }

    public void useSkill(int nSkill)
    {
        mChampion.useSkill(nSkill);
    }

    /// <summary>
    /// Keeps the current speed in btnSpeed.nSpeed for resume. With bSpeed true it pauses without
    /// opening the pause panel.
    /// </summary>
    public void pause(bool bSpeed = false)
    {
        btnSpeed.nSpeed = GameMNG.fPlaySpeed;
        GameMNG.fPlaySpeed = 0;
        if(bSpeed == false)
        {
            pnlPause.gameObject.SetActive(true);
        }
        
    }

    /// <summary>
    /// Restores whatever btnSpeed.nSpeed holds, whether pause stored it or setSpeedChangeTime set
    /// it.
    /// </summary>
    public void resume()
    {
        GameMNG.fPlaySpeed = btnSpeed.nSpeed;
        pnlPause.gameObject.SetActive(false);
        btnSpeed.label.text = "x" + GameMNG.fPlaySpeed;        
    }

    
    public void removeBox()
    {
        if(mRpBox != null)
        {
            Destroy(mRpBox.gameObject);
            mRpBox = null;
        }
    }

    /// <summary>
    /// Quest counters 1 to 5 count obtained items by type; other types are not counted. Counter 6
    /// is the highest wave, set in startWave.
    /// </summary>
    public void addItemTypeCount(BtnUpgrade.TypeUpgrade mType)
    {
        if(mType == BtnUpgrade.TypeUpgrade.AttackType)
        {
            ProgramDataMNG.getInstance().listQuestCount[1]++;
        }
        else if(mType == BtnUpgrade.TypeUpgrade.SpeedType)
        {
            ProgramDataMNG.getInstance().listQuestCount[2]++;
        }
        else if (mType == BtnUpgrade.TypeUpgrade.CriType)
        {
            ProgramDataMNG.getInstance().listQuestCount[3]++;
        }
        else if (mType == BtnUpgrade.TypeUpgrade.UtilType)
        {
            ProgramDataMNG.getInstance().listQuestCount[4]++;
        }
        else if (mType == BtnUpgrade.TypeUpgrade.DefType)
        {
            ProgramDataMNG.getInstance().listQuestCount[5]++;
        }
    }

    /// <summary>
    /// Clears the field and the box, refills HP and MP, and steps nWave back one so the lost wave
    /// is replayed after a 10 second countdown. Losing during wave 12 leaves nWave at 13; it
    /// becomes 12, and startWave loads getWave(11), which is wave 12 again.
    /// </summary>
    public void continueGame()
    {
        bContinue = true;
        ProgramDataMNG.getInstance().bDeathByTime = false;
        ProgramDataMNG.getInstance().bDeathByHp = false;
        if (mRpBox != null)
        {
            Destroy(mRpBox.gameObject);
            mRpBox = null;
        }

        SoundMNG.getInstance().bgmAudio.Play();
        SoundMNG.getInstance().bgmAudioOver.Stop();
        for(int i = 0; i < listMonster.Count; i++)
        {
            Destroy(listMonster[i].gameObject);
        }
        // A fresh list empties the count at once; the Destroy calls above take effect only after
        // this frame.
        listMonster = new List<Monster>();
        // A null mWave stops updateWave until startWave loads the replayed wave.
        mWave = null;
        nWave = nWave - 1;
        goTimeLeft.SetActive(true);
        fStartWave = 10;
        mChampion.fHP = mChampion.fHpMax;
        mChampion.fMP = mChampion.fMpMax;
        GameMNG.fPlaySpeed = 1;
        pnlMNG.closePnl(pnlMNG.goContinue.gameObject);
    }

    /// <summary>
    /// Clears the resume save, stores results and loads scene index 3. Music switches only after a
    /// continue, since the first loss already switched it in gameOver.
    /// </summary>
    public void showResult()
    {
        PlayerPrefs.SetString("tempData", string.Empty);
        if (bContinue)
        {
            SoundMNG.getInstance().bgmAudio.Stop();
            SoundMNG.getInstance().bgmAudioOver.Play();
        }
        ProgramDataMNG.getInstance().fHighDamage = mChampion.nAttack;
        setLast();
        SceneManager.LoadScene(3);
    }

    /// <summary>
    /// Same as showResult without the music change.
    /// </summary>
    public void showVictory()
    {
        PlayerPrefs.SetString("tempData", string.Empty);
        ProgramDataMNG.getInstance().fHighDamage = mChampion.nAttack;
        setLast();
        SceneManager.LoadScene(3);
    }

    public void watchAd()
    {
        ThirdPartyAdsMNG.getInstance().nAdType = 2;
        ThirdPartyAdsMNG.getInstance().RewardShow();
    }

    /// <summary>
    /// Records the current time through ProgramDataMNG and sets the stored speed to 2, so the next
    /// resume runs at 2x.
    /// </summary>
    public void setSpeedChangeTime()
    {
        ProgramDataMNG.getInstance().saveTimeSpeedChange(System.DateTime.Now);
        btnSpeed.nSpeed = 2;
        if (ProgramDataMNG.getInstance().soundOnOff)
        {
            SoundMNG.getInstance().upgradeSfxAudio.PlayOneShot(SoundMNG.getInstance().speedUpFuncActiveSound, 1.0f);
        }
        pnlMNG.closePnl(pnlMNG.goPnlSpeed);        
    }

    /// <summary>
    /// The label is a child of the UI camera object, placed at the monster's world position and
    /// rounded with "F0": 1234.6 shows "1235".
    /// </summary>
    public void showNumberDamage(double nDamage, GameObject mon)
    {        
        GameObject go = NGUITools.AddChild(goCameraUI, goPrefabNumberDamage);
        go.transform.position = mon.transform.position;
        go.GetComponent<NumberDamage>().goMonster = mon;
        go.GetComponentInChildren<UILabel>().text = nDamage.ToString("F0");
    }

    /// <summary>
    /// The alarm shows when any RP button is affordable. Buttons that cost more than nRp are set
    /// disabled each frame; affordable ones are not re-enabled here.
    /// </summary>
    void updateRpAlarm()
    {
        bool bAlarm = false;

        for(int i = 0; i < listBtnRpBuy.Count; i++)
        {
            if (listBtnRpBuy[i].nPrice <= nRp)
            {
                bAlarm = true;
            }
            else
            {
                listBtnRpBuy[i].GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            }
        }        

        goAlarmRp.SetActive(bAlarm);

    }

    /// <summary>
    /// Popups share one static timer and at most one is revealed per 0.5 seconds, because revealing
    /// resets the timer. Time.deltaTime is not scaled by fPlaySpeed, so popups keep appearing while
    /// paused.
    /// </summary>
    void updateMission()
    {
        missionMNG.update();

        PopupMissionClear.fUpdate += Time.deltaTime;
        for (int i = 0; i < listPopupMissionClear.Count; i++)
        {
            if (listPopupMissionClear[i].bMake == false && PopupMissionClear.fUpdate > 0.5f)
            {
                PopupMissionClear.fUpdate = 0f;
                listPopupMissionClear[i].bMake = true;
                listPopupMissionClear[i].gameObject.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Same half-second stagger as mission popups, with its own static timer.
    /// </summary>
    void UpdateRpGold()
    {
        PopupRpGold.fUpdate += Time.deltaTime;
        for (int i = 0; i < listPopupRpGold.Count; i++)
        {
            if (listPopupRpGold[i].bMake == false && PopupRpGold.fUpdate > 0.5f)
            {
                PopupRpGold.fUpdate = 0f;
                listPopupRpGold[i].bMake = true;
                listPopupRpGold[i].gameObject.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Works on a copy so the wave data stays unchanged, then applies the type's plus and minus
    /// rates from DataMNG: index 0 for Defence, 1 for Health, 2 for Speed and 3 for Attack. Defence
    /// 10 with a plus rate of 1.5 shows DEF 15, truncated. Boss waves show "TYPE BOSS"; others show
    /// the enum name.
    /// </summary>
    void setLabelEnemyInfo(WaveData wd)
    {
        goEnemyInfo.SetActive(true);
        WaveData wd_Copy = wd.copy();

        if (wd_Copy.mType == WaveData.Type.Normal)
        {
            
        }
        else if (wd_Copy.mType == WaveData.Type.Defence)
        {
            wd_Copy.nDefence = (int)(DataMNG.getInstance().listPlusRate[0] * wd_Copy.nDefence);
            wd_Copy.nHP = wd_Copy.nHP * DataMNG.getInstance().listMinusRate[0];
        }
        else if(wd_Copy.mType == WaveData.Type.Health)
        {
            wd_Copy.nDefence = (int)(DataMNG.getInstance().listMinusRate[1] * wd_Copy.nDefence);
            wd_Copy.nHP = wd_Copy.nHP * DataMNG.getInstance().listPlusRate[1];
        }
        else if (wd_Copy.mType == WaveData.Type.Speed)
        {
            wd_Copy.nAttack = DataMNG.getInstance().listMinusRate[2] * wd_Copy.nAttack;
            wd_Copy.fSpeed = wd_Copy.fSpeed * DataMNG.getInstance().listPlusRate[2];
        }
        else if (wd_Copy.mType == WaveData.Type.Attack)
        {
            wd_Copy.nAttack = DataMNG.getInstance().listPlusRate[3] * wd_Copy.nAttack;
            wd_Copy.fSpeed = wd_Copy.fSpeed * DataMNG.getInstance().listMinusRate[3];
        }

        if(wd_Copy.bBoss)
        {
            labelEnemyInfo.text = "HP " + stringKMB( wd_Copy.nHP ) + " / ATK " + stringKMB(wd_Copy.nAttack) + " / DEF "+ wd_Copy.nDefence + " / TYPE BOSS";
        }
        else
        {
            labelEnemyInfo.text = "HP " + stringKMB(wd_Copy.nHP) + " / ATK " + stringKMB(wd_Copy.nAttack) + " / DEF " + wd_Copy.nDefence + " / TYPE " + wd_Copy.mType;
        }
    }

    /// <summary>
    /// The thresholds are strict: 2,500,000 gives "2.5M", 1,500 gives "1.5K", and exactly 1000
    /// gives "1000". In these custom formats B, M and K are printed as literal letters.
    /// </summary>
    string stringKMB(double fValue)
    {
        string text = string.Empty;

        if (fValue > 1000000000)
        {
            text = (fValue / 1000000000).ToString("0.0B");
        }
        else if (fValue > 1000000)
        {
            text = (fValue / 1000000).ToString("0.0M");
        }
        else if (fValue > 1000)
        {
            text = (fValue / 1000).ToString("0.0K");
        }
        else
        {
            text = fValue.ToString("0");
        }

        return text;
    }

    /// <summary>
    /// Creates the popup under the UI camera and queues it in listPopupMissionClear, where
    /// updateMission marks it and activates it in turn.
    /// </summary>
    public void clearMission(Mission mission)
    {
        GameObject go = NGUITools.AddChild(goCameraUI.gameObject, goPrefabMissionInfo);
        PopupMissionClear pm = go.GetComponent<PopupMissionClear>();
        pm.init(mission);
        listPopupMissionClear.Add(pm);     
    }

    
    /// <summary>
    /// No save while the continue panel is open, because gameOver has already cleared tempData for
    /// the lost run.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (pnlMNG.goContinue.activeSelf)
        {
            return;
        }

        savePlayingData();
    }

    /// <summary>
    /// Writes the run to PlayerPrefs. tempData is wave!gold!type!rp!continued. Monsters are
    /// '/'-separated records; slots, final counts, upgrade levels and RP prices are comma lists by
    /// index; champion and mission data have their own strings. If no wave has started, tempData is
    /// cleared after the simple keys so nothing resumes.
    /// </summary>
    public void savePlayingData()
    {
        saveTempChamp();
        PlayerPrefs.SetInt("tempWaveCount", nCount);
        PlayerPrefs.SetFloat("tempWaveTimeLeft", fStartWave);
        PlayerPrefs.SetInt("tempGemGet", ProgramDataMNG.getInstance().nGemGet);
        PlayerPrefs.SetInt("tempWave", nWave);
        if (nWave == 1)
        {
            PlayerPrefs.SetString("tempData", string.Empty);
            return;
        }

        string str = string.Empty;
        // Mid-run mWave is set and the countdown positive, so nWave - 1, the wave in play, is
        // stored. The loader inverts this: stored 5 gives mWave = getWave(4) and nWave = 6. After
        // continueGame, mWave is null and nWave is the wave to replay, so nWave is stored.
        if (fStartWave > 0 && mWave != null)
        {
            str += nWave-1;
        }
        else
        {
            str += nWave;
        }
        str += "!";

        str += nGold;
        str += "!";
        // With no wave loaded, a wave is fetched only to supply the type text, and the spawn count
        // is reset to 0.
        if (mWave == null)
        {
            mWave = DataMNG.getInstance().getWave(nWave);
            PlayerPrefs.SetInt("tempWaveCount", 0);
        }
        str += mWave.mType;
        str += "!";

        str += nRp;
        str += "!";
        // bool formats as "True" or "False", which bool.Parse in loadPlayingData accepts.
        str += bContinue;
        PlayerPrefs.SetString("tempData", str);

        str = string.Empty;
        for(int i = 0; i < listMonster.Count; i++)
        {
            str += listMonster[i].getPlayingData();
            if(i < listMonster.Count - 1)
            {
                str += "/";
            }
        }

        PlayerPrefs.SetString("tempDataMonster", str);


        str = string.Empty;
        for(int i = 0; i < listPlace.Count; i++)
        {
            if(listPlace[i].mItem == null)
            {
                // Concatenating a null item appends nothing, so an empty slot is a blank entry
                // between commas that loadTempItem skips.
                str += listPlace[i].mItem;
            }
            else
            {
                str += listPlace[i].mItem.itemOrg.name;
            }
            
            if(i < listPlace.Count - 1)
            {
                str += ",";
            }
        }

        PlayerPrefs.SetString("tempDataItem", str);

        str = string.Empty;
        for (int i = 0; i < finalMNG.listFinalSlot.Count; i++)
        {
            str += finalMNG.listFinalSlot[i].nCount;
            if (i < finalMNG.listFinalSlot.Count - 1)
            {
                str += ",";
            }
        }

        PlayerPrefs.SetString("tempDataFinal", str);

        str = string.Empty;
        for (int i = 0; i < upgradeMNG.listBtn.Count; i++)
        {
            str += upgradeMNG.listBtn[i].nLevel;
            if (i < upgradeMNG.listBtn.Count - 1)
            {
                str += ",";
            }
        }

        PlayerPrefs.SetString("tempDataUpgrade", str);

        str = string.Empty;
        for (int i = 0; i < listBtnRpBuy.Count; i++)
        {
            str += listBtnRpBuy[i].nPrice;
            if (i < listBtnRpBuy.Count - 1)
            {
                str += ",";
            }
        }

        PlayerPrefs.SetString("tempDataRpPrice", str);
        PlayerPrefs.SetString("tempDataChamp", mChampion.strTempSave());
        PlayerPrefs.SetString("tempDataMission", missionMNG.strTempSave());
    }

    /// <summary>
    /// Saves the champion's index by finding mOrg in DataMNG.listChampion by reference; if none
    /// matches, the old key stays.
    /// </summary>
    void saveTempChamp()
    {
        for(int i = 0; i < DataMNG.getInstance().listChampion.Count; i++)
        {
            if(mChampion.mOrg == DataMNG.getInstance().listChampion[i])
            {
                PlayerPrefs.SetInt("tempChamp", i);
                break;
            }
        }
    }

    /// <summary>
    /// Restores a run in a set order. Items, final counts and upgrades load before loadTempChamp,
    /// whose setChampionStat then includes them before the saved HP and MP overwrite the result.
    /// The saved wave type is applied to mWave last.
    /// </summary>
    void loadPlayingData(string str)
    {
        ProgramDataMNG.getInstance().nGemGet = PlayerPrefs.GetInt("tempGemGet");
        string[] arrStr = str.Split('!');
        nWave = int.Parse(arrStr[0]);
        nGold = int.Parse(arrStr[1]);
        nRp = int.Parse(arrStr[3]);
        bContinue = bool.Parse(arrStr[4]);
        mWave = DataMNG.getInstance().getWave(nWave-1);
        // Incremented after loading so nWave again names the next wave, as startWave leaves it.
        nWave++;
        mWave.setGame(this);
        nCount = PlayerPrefs.GetInt("tempWaveCount");
        loadTempMonster();
        loadTempItem();
        loadTempFinal();
        loadTempUpgrade();
        loadTempChamp();
        loadTempMission();
        loadTempRpPrice();
        setWaveType(mWave, arrStr[2]);        
    }

    /// <summary>
    /// Turns the saved enum name back into a value. Unknown text falls back to Normal.
    /// </summary>
    void setWaveType(WaveData wave, string strType)
    {
        WaveData.Type mType = WaveData.Type.Normal;

        if (strType == "Normal")
        {
            mType = WaveData.Type.Normal;
        }
        else if (strType == "Defence")
        {
            mType = WaveData.Type.Defence;
        }
        else if (strType == "Health")
        {
            mType = WaveData.Type.Health;
        }
        else if (strType == "Speed")
        {
            mType = WaveData.Type.Speed;
        }
        else if (strType == "Attack")
        {
            mType = WaveData.Type.Attack;
        }
        else if (strType == "Boss")
        {
            mType = WaveData.Type.Boss;
        }

        wave.mType = mType;
    }

    /// <summary>
    /// Runs when the player accepts the resume. If the saved wave had spawned all its monsters, the
    /// saved countdown returns; otherwise spawning continues from nCount with the countdown parked
    /// at 99. Play starts at speed 1.
    /// </summary>
    public void startTempData()
    {
        ProgramDataMNG.getInstance().bDeathByTime = false;
        ProgramDataMNG.getInstance().bDeathByHp = false;
        if (mRpBox != null)
        {
            Destroy(mRpBox.gameObject);
            mRpBox = null;
        }

        if (nCount == mWave.nCount)
        {
            fStartWave = PlayerPrefs.GetFloat("tempWaveTimeLeft");
            goTimeLeft.SetActive(true);
            
        }
        else
        {
            
            fStartWave = 99;
            bWave = true;
        }
        Debug.Log(nWave+","+nCount);
        GameMNG.fPlaySpeed = 1;
    }

    /// <summary>
    /// An empty string means no monsters were alive. Each '/' record is split on commas for
    /// makeMonster.
    /// </summary>
    void loadTempMonster()
    {
        string str = PlayerPrefs.GetString("tempDataMonster");
        if(str == string.Empty)
        {
            return;
        }

        string[] strMonster = str.Split('/');
        for(int i = 0; i < strMonster.Length; i++)
        {
            string[] arrData = strMonster[i].Split(',');
            makeMonster(arrData);
        }
    }

    /// <summary>
    /// Entry i goes to slot i. Blank entries are empty slots, and names are passed to
    /// Place.setItem.
    /// </summary>
    void loadTempItem()
    {
        string str = PlayerPrefs.GetString("tempDataItem");
        if (str == string.Empty)
        {
            return;
        }

        string[] arrItem = str.Split(',');
        for(int i = 0; i < arrItem.Length; i++)
        {
            if(arrItem[i] != string.Empty)
            {
                listPlace[i].setItem(arrItem[i]);
            }
        }
    }


    /// <summary>
    /// Entry i sets the count of final slot i; blank entries keep their current value.
    /// </summary>
    void loadTempFinal()
    {
        string str = PlayerPrefs.GetString("tempDataFinal");
        if (str == string.Empty)
        {
            return;
        }

        string[] arrFinal = str.Split(',');
        for (int i = 0; i < arrFinal.Length; i++)
        {
            if (arrFinal[i] != string.Empty)
            {
                finalMNG.listFinalSlot[i].nCount = int.Parse(arrFinal[i]);
            }
        }
    }

    /// <summary>
    /// Each level is written, applied through setUpgradeLevel and shown on its button; setPnlData
    /// then refreshes the panel once.
    /// </summary>
    void loadTempUpgrade()
    {
        string str = PlayerPrefs.GetString("tempDataUpgrade");
        Debug.Log(str);
        if (str == string.Empty)
        {
            return;
        }

        string[] arrUpgrade = str.Split(',');
        for (int i = 0; i < arrUpgrade.Length; i++)
        {
            if (arrUpgrade[i] != string.Empty)
            {
                upgradeMNG.listBtn[i].nLevel = int.Parse(arrUpgrade[i]);
                upgradeMNG.setUpgradeLevel(i, upgradeMNG.listBtn[i].nLevel);
                upgradeMNG.listBtn[i].refresh();
            }
        }

        upgradeMNG.setPnlData();
    }

    /// <summary>
    /// Recreates the saved champion and recomputes stats before applying saved HP, MP and the two
    /// cooldowns. Setting nChampSelect keeps ProgramDataMNG in step. Invariant-culture parsing
    /// reads '.' as the decimal point whatever the device locale.
    /// </summary>
    void loadTempChamp()
    {
        nChamp = PlayerPrefs.GetInt("tempChamp");
        ProgramDataMNG.getInstance().nChampSelect = nChamp;
        initChampion();
        setChampionStat();
        string str = PlayerPrefs.GetString("tempDataChamp");
        if(str == string.Empty)
        {
            return;
        }

        string[] arrTemp = str.Split(',');
        double fHp = double.Parse(arrTemp[0], CultureInfo.InvariantCulture);
        float fMp = float.Parse(arrTemp[1], CultureInfo.InvariantCulture);
        float fCoolTime = float.Parse(arrTemp[2], CultureInfo.InvariantCulture);
        float fCoolTimeCrashColdWave = float.Parse(arrTemp[3], CultureInfo.InvariantCulture);

        mChampion.fHP = fHp;
        mChampion.fMP = fMp;
        mChampion.setCooltime(fCoolTime, fCoolTimeCrashColdWave);
    }

    /// <summary>
    /// Loops over missionMNG.listMission, so the saved list needs at least that many entries. Each
    /// flag is applied and clearMission is called.
    /// </summary>
    void loadTempMission()
    {
        string str = PlayerPrefs.GetString("tempDataMission");
        Debug.Log(str);
        if (str == string.Empty)
        {
            return;
        }

        string[] arrMission = str.Split(',');
        for (int i = 0; i < missionMNG.listMission.Count; i++)
        {
            missionMNG.listMission[i].bClear = bool.Parse(arrMission[i]);
            missionMNG.listMission[i].clearMission();

        }
    }

    /// <summary>
    /// Entry i becomes the price of listBtnRpBuy[i].
    /// </summary>
    void loadTempRpPrice()
    {
        string str = PlayerPrefs.GetString("tempDataRpPrice");
        Debug.Log(str);
        if (str == string.Empty)
        {
            return;
        }

        string[] arrStr = str.Split(',');

        for(int i = 0; i < arrStr.Length; i++)
        {
            listBtnRpBuy[i].nPrice = int.Parse(arrStr[i]);
        }
        

        
    }

    /// <summary>
    /// Adds the gold at once and queues a popup under the first UICamera found; UpdateRpGold
    /// reveals it later.
    /// </summary>
    public void getRpGold(int nGold)
    {
        this.nGold += nGold;
        GameObject go = NGUITools.AddChild(FindObjectOfType<UICamera>().gameObject, prefabPopupRpGold);
        PopupRpGold pg = go.GetComponent<PopupRpGold>();
        pg.init(nGold);
        listPopupRpGold.Add(pg);
        Debug.Log(go);

    }

    /// <summary>
    /// Type 0 is a mission popup and type 1 an RP gold popup. Each is removed from its list before
    /// being destroyed, so the stagger loops no longer reach it.
    /// </summary>
    public void destroyPopup(PopupDestroyer pd)
    {
        if(pd.nType == 0)
        {
            PopupMissionClear popupMissionClear = pd.gameObject.GetComponent<PopupMissionClear>();
            listPopupMissionClear.Remove(popupMissionClear);
            Destroy(popupMissionClear.gameObject);
        }
        else if(pd.nType == 1)
        {
            PopupRpGold popupRpGold = pd.gameObject.GetComponent<PopupRpGold>();
            listPopupRpGold.Remove(popupRpGold);
            Destroy(popupRpGold.gameObject);
        }
    }



}
