/*
 * Holds the player's saved progress in one component that survives scene loads, and moves it
 * between its fields, PlayerPrefs and a cloud byte string. Awake loads from PlayerPrefs by writing
 * into the lists by index, so each list field must already have its size set in the scene.
 * saveData writes runes and quests twice, under separate keys and inside one combined ProgramData
 * string, and loadData reads the separate keys whenever the listRuneLevel key is non-empty.
 * loadData ends by saving, which rewrites the keys in the current layout. The cloud methods use
 * their own '!'-separated layout, and a cloud load also saves locally and notifies the main scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

public class ProgramDataMNG : MonoBehaviour
{
    public bool soundOnOff;
    public List<bool> listAppDown;
    /// <summary>
    /// Cached by getInstance from the first ProgramDataMNG found in the scene.
    /// </summary>
    private static ProgramDataMNG instance = null;
    /// <summary>
    /// Set true when loadData finishes, on both the first-run path and the normal path.
    /// </summary>
    public bool bInit;
    public int nDiamond;
    public List<int> listRuneLevel;
    public List<double> listGameStat;
    public List<int> listFinalCount;
    public List<Item> listItemFinal;
    public List<int> listQuestProgrss;
    public List<int> listQuestCount;
    public List<bool> listQuestSubmitBool;
    public List<Quest> listQuest;

    #region 이어하기
    public int nLevelMax;
    public int nLevelContinue;
    public int nGoldContinue;
    public bool bContinue;
    public int nFinalWave;
    public int nGemGet;
    public int nLastWave = 300;
    /// <summary>
    /// Count of speed ads watched, capped at 120 by saveTimeSpeedChange and stored under adTimes.
    /// </summary>
    public int nSpeedAdTimes;
    /// <summary>
    /// Accumulated speed time, grown by saveTimeSpeedChange and stored in its string form under
    /// timeSpan.
    /// </summary>
    public TimeSpan timeSpan = new TimeSpan();
    public int nPlayTimes;
    public bool bDeathByTime;
    public bool bDeathByHp;
    public int nChampSelect;
    /// <summary>
    /// One entry per champion, 1 for owned and 0 for not; every load forces index 0 to 1.
    /// </summary>
    public List<int> listChampHave;
    /// <summary>
    /// Gem price of each champion, matched by index with listChampHave.
    /// </summary>
    public List<int> listChampPrice;
    public bool bReviewAsk;
    public float fHighDamage;
    /// <summary>
    /// Keeps its default value when the TimeReward key is empty.
    /// </summary>
    public DateTime mTimeReward;
    #endregion

    /// <summary>
    /// Finds and caches the first ProgramDataMNG in the scene on first use; FindObjectOfType gives
    /// null when there is none.
    /// </summary>
    public static ProgramDataMNG getInstance()
    {
        if (instance == null)
        {
            instance = GameObject.FindObjectOfType<ProgramDataMNG>();
        }

        return instance; }

    void Awake(){
		// Keeps the found instance alive across scene loads before loading it, so later scenes
		// read the same data.
		DontDestroyOnLoad (getInstance ());
		getInstance().loadData ();
	}

    void loadData()
    {

		// LevelMax is read first because setLevelContinue derives nLevelContinue from it.
		nLevelMax = PlayerPrefs.GetInt ("LevelMax");
        setLevelContinue();
        //=================
        string strData = PlayerPrefs.GetString("ProgramData");

        // First run: nothing is stored yet, so the scene defaults are saved and loadData runs
        // again, this time on the normal path; the outer call then only sets bInit and returns.
        if (strData == string.Empty)
        {
            Debug.Log("none");
            saveData();
            loadData();

            bInit = true;
            return;
        }


        // The combined layout is gems, then one value per rune, then three quest blocks of equal
        // length: progress, count, and submitted as 1/0.
        string[] arrStr = strData.Split(',');
        Debug.Log("arrStr : " + (arrStr.Length - 1 - listRuneLevel.Count) / 3);

        // The quest count comes from the number of fields; with 10 runes and 35 fields, (35 - 1 -
        // 10) / 3 = 8 quests.
        int nQuestSize = (arrStr.Length - 1 - listRuneLevel.Count) / 3;
        int nCount = 0;
        nDiamond = int.Parse(arrStr[0]);
        nCount = 1;
        // When the separate listRuneLevel key exists, runes and all quest lists come from their
        // own keys and ProgramData supplies only gems; otherwise all of them are read from
        // ProgramData.
        string strRune = PlayerPrefs.GetString("listRuneLevel");
        if (strRune != string.Empty)
        {
            Debug.Log("new");
            string[] tempStr = strRune.Split(',');
            for (int i = 0; i < listRuneLevel.Count; i++)
            {
                // Each list is filled up to its own Count, so a stored key with fewer values than
                // the list throws IndexOutOfRangeException.
                listRuneLevel[i] = int.Parse(tempStr[i]);
            }
            strRune = PlayerPrefs.GetString("listQuestProgrss");
            Debug.Log(strRune);
            tempStr = strRune.Split(',');
            for (int i = 0; i < listQuestProgrss.Count; i++)
            {
                listQuestProgrss[i] = int.Parse(tempStr[i]);
            }
            strRune = PlayerPrefs.GetString("listQuestCount");
            Debug.Log(strRune);
            tempStr = strRune.Split(',');
            for (int i = 0; i < listQuestCount.Count; i++)
            {
                listQuestCount[i] = int.Parse(tempStr[i]);
            }
            strRune = PlayerPrefs.GetString("listQuestSubmitBool");
            tempStr = strRune.Split(',');
            for (int i = 0; i < listQuestSubmitBool.Count; i++)
            {
                // The values are the True/False text that saveData writes with bool.ToString,
                // which bool.Parse reads back.
                listQuestSubmitBool[i] = bool.Parse(tempStr[i]);
            }
        }
        else
        {
            for (int i = 0; i < listRuneLevel.Count; i++)
            {
                // Values are read at rising offsets tracked by nCount, which moves past each block
                // once that block is read.
                listRuneLevel[i] = int.Parse(arrStr[i + nCount]);
            }
            nCount += listRuneLevel.Count;
            for (int i = 0; i < nQuestSize; i++)
            {
                listQuestProgrss[i] = int.Parse(arrStr[i + nCount]);
            }
            nCount += nQuestSize;
            for (int i = 0; i < nQuestSize; i++)
            {
                listQuestCount[i] = int.Parse(arrStr[i + nCount]);
            }
            nCount += nQuestSize;
            // The submitted block is optional: if ProgramData ends after the count block,
            // listQuestSubmitBool keeps its scene values, and if the block is only partly present
            // the missing entries become false.
            if (arrStr.Length > nCount)
            {
                for (int i = 0; i < nQuestSize; i++)
                {
                    if (arrStr.Length > nCount + i)
                    {
                        Debug.Log(arrStr[i + nCount]);
                        if (int.Parse(arrStr[i + nCount]) == 1)
                        {
                            listQuestSubmitBool[i] = true;
                        }
                        else
                        {
                            listQuestSubmitBool[i] = false;
                        }
                    }
                    else
                    {
                        listQuestSubmitBool[i] = false;
                    }
                }
            }
        }
        //==============
        nSpeedAdTimes = PlayerPrefs.GetInt("timeSpeedTimes");

		// Any nonzero GameContinueStart counts as set.
		int nContinue = PlayerPrefs.GetInt ("GameContinueStart");


		if (nContinue == 0) {
			bContinue = false;
		} else {
			bContinue = true;
		}
        nChampSelect = PlayerPrefs.GetInt("champSelect");
        string strChampHave = PlayerPrefs.GetString("champHave");
        arrStr = strChampHave.Split(',');
        // Entries are filled in stored order, so champHave must not hold more values than
        // listChampHave.Count.
        for (int i = 0; i < arrStr.Length; i++)
        {
            listChampHave[i] = int.Parse(arrStr[i]);
        }
        // Champion 0 is owned after every load, whatever was stored.
        listChampHave[0] = 1;

        string strAppDown = PlayerPrefs.GetString("appDown");
        // An empty appDown leaves listAppDown as set in the scene; otherwise only "1" entries are
        // set to true and the others keep their values.
        if (strAppDown == string.Empty)
        {
        }
        else
        {
            arrStr = strAppDown.Split(',');
            for (int i = 0; i < arrStr.Length; i++)
            {
                if (arrStr[i] == "1")
                {
                    listAppDown[i] = true;
                }
            }
        }

        //=======================
        nPlayTimes = PlayerPrefs.GetInt("playTimes");
        // adTimes overwrites the timeSpeedTimes value read earlier, so nSpeedAdTimes ends up from
        // adTimes, the key that saveData writes.
        nSpeedAdTimes = PlayerPrefs.GetInt("adTimes");
        // The timeSpan key must hold a TimeSpan string; both saveData and initSaveData write one.
        timeSpan = TimeSpan.Parse(PlayerPrefs.GetString("timeSpan"));

        int nSoundOnOff = PlayerPrefs.GetInt("soundOnOff");
        if (nSoundOnOff == 1)
        {
            soundOnOff = true;
        }
        else
        {
            soundOnOff = false;
        }

        int nAsk = PlayerPrefs.GetInt("ReviewAsk");
        if (nAsk == 1)
        {
            bReviewAsk = true;
        }
        else
        {
            bReviewAsk = false;
        }

        string strTime = PlayerPrefs.GetString("TimeReward");
        if (strTime != string.Empty)
        {
            // Parsed with the current culture, the same culture saveData uses when it writes the
            // value.
            mTimeReward = DateTime.Parse(strTime);
        }

        // Saving right after loading rewrites the keys in the current layout, including the
        // separate rune and quest keys that the next load prefers.
        saveData();
        bInit = true;
    }

    /// <summary>
    /// Writes the persistent fields to PlayerPrefs, under separate keys and in the combined
    /// ProgramData string.
    /// </summary>
    public void saveData()
    {
        PlayerPrefs.SetInt("LevelMax", nLevelMax);
        // Gems are also stored on their own under nGem, but loadData reads gems from ProgramData.
        PlayerPrefs.SetInt("nGem", nDiamond);
        string strData = string.Empty;
        // Each list goes to its own key as comma-joined values with no trailing comma, so runes 3,
        // 0 and 5 give "3,0,5".
        for (int i = 0; i < listRuneLevel.Count; i++)
        {
            strData += listRuneLevel[i].ToString();
            if (i < listRuneLevel.Count - 1)
            {
                strData += ",";
            }
        }
        PlayerPrefs.SetString("listRuneLevel", strData);
        strData = string.Empty;
        for (int i = 0; i < listQuestProgrss.Count; i++)
        {
            strData += listQuestProgrss[i].ToString();
            if (i < listQuestProgrss.Count - 1)
            {
                strData += ",";
            }
        }
        PlayerPrefs.SetString("listQuestProgrss", strData);
        strData = string.Empty;
        for (int i = 0; i < listQuestCount.Count; i++)
        {
            strData += listQuestCount[i].ToString();
            if (i < listQuestCount.Count - 1)
            {
                strData += ",";
            }
        }
        PlayerPrefs.SetString("listQuestCount", strData);
        strData = string.Empty;
        for (int i = 0; i < listQuestSubmitBool.Count; i++)
        {
            // bool.ToString writes True/False here, while the combined string below writes 1/0 for
            // the same list.
            strData += listQuestSubmitBool[i].ToString();
            if (i < listQuestSubmitBool.Count - 1)
            {
                strData += ",";
            }
        }
        PlayerPrefs.SetString("listQuestSubmitBool", strData);
        strData = string.Empty;
        strData = string.Empty;
        // The combined string puts a comma after gems and after every value of the runes and both
        // quest int lists, then comma-joins the submitted flags; 50 gems, runes 3 and 5, progress
        // 1, count 4 and submitted true give "50,3,5,1,4,1".
        strData += nDiamond.ToString() + ",";
        for (int i = 0; i < listRuneLevel.Count; i++)
        {
            strData += listRuneLevel[i].ToString();
            strData += ",";
        }
        for (int i = 0; i < listQuestProgrss.Count; i++)
        {
            strData += listQuestProgrss[i].ToString();
            strData += ",";
        }
        for (int i = 0; i < listQuestCount.Count; i++)
        {
            strData += listQuestCount[i].ToString();
            strData += ",";
        }
        for (int i = 0; i < listQuestSubmitBool.Count; i++)
        {
            if (listQuestSubmitBool[i] == true)
            {
                strData += "1";
            }
            else
            {
                strData += "0";
            }
            if (i < listQuestSubmitBool.Count - 1)
            {
                strData += ",";
            }
        }

        PlayerPrefs.SetString("ProgramData", strData);
        #region 이어하기
		if (bContinue) {
			PlayerPrefs.SetInt ("GameContinueStart", 1);
		} else {
			PlayerPrefs.SetInt ("GameContinueStart", 0);
		}
        
        PlayerPrefs.SetInt("champSelect", nChampSelect);
        strData = string.Empty;
        for (int i = 0; i < listChampHave.Count; i++)
        {
            strData += listChampHave[i].ToString();
            if (i < listChampHave.Count - 1)
            {
                strData += ",";
            }
        }
        PlayerPrefs.SetString("champHave", strData);
        strData = string.Empty;
        // appDown holds 1/0 per entry, and loadData turns only the "1" entries true.
        for (int i = 0; i < listAppDown.Count; i++)
        {
            if (listAppDown[i] == true)
            {
                strData += "1";
            }
            else
            {
                strData += "0";
            }
            if (i < listAppDown.Count - 1)
            {
                strData += ",";
            }
        }
        PlayerPrefs.SetString("appDown", strData);
        #endregion
        PlayerPrefs.SetInt("playTimes", nPlayTimes);
        PlayerPrefs.SetInt("adTimes", nSpeedAdTimes);
        PlayerPrefs.SetString("timeSpan", timeSpan.ToString());
        if (soundOnOff == true)
        {
            PlayerPrefs.SetInt("soundOnOff", 1);
        }
        else
        {
            PlayerPrefs.SetInt("soundOnOff", 0);
        }

        if (bReviewAsk)
        {
            PlayerPrefs.SetInt("ReviewAsk", 1);
        }
        else
        {
            PlayerPrefs.SetInt("ReviewAsk", 0);
        }

        // Written with the current culture; the cloud string uses the invariant culture instead.
        PlayerPrefs.SetString("TimeReward", mTimeReward.ToString());
    }


    public void getItem(BtnUpgrade.TypeUpgrade type)
    {
    }

    /// <summary>
    /// Adds 10 minutes plus 10 seconds for each ad already counted, then counts this ad and saves;
    /// with nSpeedAdTimes at 3 it adds 10 minutes 30 seconds and the count becomes 4.
    /// </summary>
    public void saveTimeSpeedChange(DateTime time)
    {
        timeSpan += TimeSpan.FromMinutes(10);
        timeSpan += TimeSpan.FromSeconds(10*nSpeedAdTimes);
        nSpeedAdTimes++;
        // The cap applies after the increment, so the added time stops growing at 10 minutes plus
        // 1200 seconds, which is 30 minutes per ad.
        if (nSpeedAdTimes > 120)
        {
            nSpeedAdTimes = 120;
        }
        saveData();
    }

    /// <summary>
    /// Maps the best level to a continue level in steps of ten levels: 21 to 30 gives 6, each
    /// further ten adds 5, and 201 or more gives 96. Below 21, nLevelContinue keeps its value;
    /// nLevelMax 57 falls in 51 to 60 and gives 21.
    /// </summary>
    void setLevelContinue()
    {
        if (nLevelMax >= 201)
        {
            nLevelContinue = 96;
        }
        else if (nLevelMax >= 191)
        {
            nLevelContinue = 91;
        }
        else if (nLevelMax >= 181)
        {
            nLevelContinue = 86;
        }
        else if (nLevelMax >= 171)
        {
            nLevelContinue = 81;
        }
        else if (nLevelMax >= 161)
        {
            nLevelContinue = 76;
        }
        else if (nLevelMax >= 151)
        {
            nLevelContinue = 71;
        }
        else if (nLevelMax >= 141)
        {
            nLevelContinue = 66;
        }
        else if (nLevelMax >= 131)
        {
            nLevelContinue = 61;
        }
        else if (nLevelMax >= 121)
        {
            nLevelContinue = 56;
        }
        else if (nLevelMax >= 111)
        {
            nLevelContinue = 51;
        }
        else if (nLevelMax >= 101)
        {
            nLevelContinue = 46;
        }
        else if (nLevelMax >= 91)
        {
            nLevelContinue = 41;
        }
        else if (nLevelMax >= 81)
        {
            nLevelContinue = 36;
        }
        else if (nLevelMax >= 71)
        {
            nLevelContinue = 31;
        }
        else if (nLevelMax >= 61)
        {
            nLevelContinue = 26;
        }
        else if (nLevelMax >= 51)
        {
            nLevelContinue = 21;
        }
        else if (nLevelMax >= 41)
        {
            nLevelContinue = 16;
        }
        else if (nLevelMax >= 31)
        {
            nLevelContinue = 11;
        }
        else if (nLevelMax >= 21)
        {
            nLevelContinue = 6;
        }
    }

    /// <summary>
    /// True when any unowned champion costs no more than the current gems; listChampPrice needs at
    /// least as many entries as listChampHave.
    /// </summary>
    public bool isAbleChampBuy()
    {
        for (int i = 0; i < listChampHave.Count; i++)
        {
            if (listChampHave[i] == 0)
            {
                if (listChampPrice[i] <= nDiamond)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Resets only some keys. Rune, quest, sound and reward-time keys keep their values: gems go to
    /// 0 and the first champion stays owned, so the next start does not take the first-run path,
    /// which would write the defaults over the kept keys.
    /// </summary>
    public void initSaveData() {
        PlayerPrefs.SetInt ("LevelMax", 0);
        string strData;
        strData = "0";
        // A single "0" field gives zero gems in the combined layout.
        PlayerPrefs.SetString("ProgramData", strData);

        PlayerPrefs.SetInt("GameContinueStart", 0);
        PlayerPrefs.SetInt("champSelect", 0);
        strData = "1";
        PlayerPrefs.SetString("champHave", strData);
        strData = string.Empty;
        PlayerPrefs.SetString("appDown", strData);
        // A zero TimeSpan keeps the key readable by TimeSpan.Parse in loadData.
        PlayerPrefs.SetString("timeSpan", new TimeSpan().ToString());
        PlayerPrefs.SetInt("timeSpeedTimes", 0);
    }

    #region 클라우드

    /// <summary>
    /// The cloud layout has eight '!'-separated sections: best level; gems and runes, each followed
    /// by a comma; quest counts; quest progress; owned champions; app flags as 1/0; speed ad count;
    /// reward time in invariant culture. Counts come before progress here, the reverse of
    /// ProgramData. Level 12, 50 gems, runes 3 and 5, count 4, progress 1, champions 1 and 0, one
    /// false flag and 2 ads give "12!50,3,5,!4!1!1,0!0!2!" and then the time.
    /// </summary>
    public byte[] ToCloudStringByte()
    {
        string strData = string.Empty;
        strData += nLevelMax;
        strData += "!";
        string strMg = string.Empty;
        strMg += nDiamond.ToString() + ",";
        for (int i = 0; i < listRuneLevel.Count; i++)
        {
            strMg += listRuneLevel[i].ToString();
            strMg += ",";
        }
        strData += strMg;
        strData += "!";
        strMg = string.Empty;
        for (int i = 0; i < listQuestCount.Count; i++)
        {
            strMg += listQuestCount[i].ToString();
            if (i < listQuestCount.Count - 1)
            {
                strMg += ",";
            }
        }
        strData += strMg;
        strData += "!";
        strMg = string.Empty;
        for (int i = 0; i < listQuestProgrss.Count; i++)
        {
            strMg += listQuestProgrss[i];
            if (i < listQuestProgrss.Count - 1)
            {
                strMg += ",";
            }
        }
        strData += strMg;
        strData += "!";
        strMg = string.Empty;
        for (int i = 0; i < listChampHave.Count; i++)
        {
            strMg += listChampHave[i].ToString();
            if (i < listChampHave.Count - 1)
            {
                strMg += ",";
            }
        }
        strData += strMg;
        strData += "!";
        strMg = string.Empty;
        for (int i = 0; i < listAppDown.Count; i++)
        {
            if (listAppDown[i])
            {
                strMg += "1";
            }
            else
            {
                strMg += "0";
            }
            if (i < listAppDown.Count - 1)
            {
                strMg += ",";
            }
        }
        strData += strMg;
        strData += "!";
        strData += nSpeedAdTimes;
        strData += "!";
        strData += mTimeReward.ToString(CultureInfo.InvariantCulture);
        
        return StringToByte(strData);
    }

    /// <summary>
    /// Reads the layout that ToCloudStringByte writes. Sections 0 to 5 are required, and the ad
    /// count and reward time are applied only when present, so a shorter string keeps their current
    /// values.
    /// </summary>
    public void loadFromCloud(byte[] strByte)
    {
        string strData = ByteToString(strByte);
        string[] ayGameData = strData.Split('!');
        Debug.Log(ayGameData[0]);
        getInstance().nLevelMax = int.Parse(ayGameData[0]);
        getInstance().setLevelContinue();
        Debug.Log(ayGameData[1]);
        string[] ayRuneData = ayGameData[1].Split(',');
        // The rune section ends with a comma, so its split has one extra empty field; runes are
        // read from index 1 up to listRuneLevel.Count, and that empty field is never parsed.
        nDiamond = int.Parse(ayRuneData[0]);
        for (int i = 0; i < listRuneLevel.Count; i++)
        {
            listRuneLevel[i] = int.Parse(ayRuneData[i + 1]);
        }
        Debug.Log(ayGameData[2]);
        string[] strArr = ayGameData[2].Split(',');
        // The quest, champion and app lists are filled for as many values as their section holds,
        // so no section may hold more values than its list.
        for (int i = 0; i < strArr.Length; i++)
        {
            listQuestCount[i] = int.Parse(strArr[i]);
        }
        Debug.Log(ayGameData[3]);
        strArr = ayGameData[3].Split(',');
        for (int i = 0; i < strArr.Length; i++)
        {
            listQuestProgrss[i] = int.Parse(strArr[i]);
        }
        Debug.Log(ayGameData[4]);
        strArr = ayGameData[4].Split(',');
        for (int i = 0; i < strArr.Length; i++)
        {
            listChampHave[i] = int.Parse(strArr[i]);
        }
        Debug.Log(ayGameData[5]);
        strArr = ayGameData[5].Split(',');
        for (int i = 0; i < strArr.Length; i++)
        {
            if (int.Parse(strArr[i]) == 1)
            {
                listAppDown[i] = true;
            }
            else
            {
                listAppDown[i] = false;
            }
        }

        if (ayGameData.Length > 6)
        {
            nSpeedAdTimes = int.Parse(ayGameData[6]);
        }

        if (ayGameData.Length > 7)
        {
            // Using the invariant culture on both sides keeps the time readable on devices with
            // different locale settings.
            mTimeReward = DateTime.Parse(ayGameData[7], CultureInfo.InvariantCulture);
        }
        // After the values are applied, the main scene is notified and its bInit is cleared, then
        // everything is saved locally so the next loadData reads the cloud values.
        MainSceneMNG.getInstance().cloudProcessDone();
        MainSceneMNG.getInstance().bInit = false;

        getInstance().saveData();
    }

    public static string ByteToString(byte[] strByte)
    {
        return System.Text.Encoding.UTF8.GetString(strByte);
    }

    public static byte[] StringToByte(string str)
    {
        return System.Text.Encoding.UTF8.GetBytes(str);
    }


    #endregion


    public void watchAd()
    {
        // listQuestCount needs at least eight entries; the new count reaches the quest rows
        // through QuestMNG's Update, which copies counts every frame.
        listQuestCount[7]++;

        GPGMNG.Instance().unlockAdAchievement();
        saveData();
    }
}
