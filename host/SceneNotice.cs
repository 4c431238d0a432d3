// Scene 0 Notice: the managers kept across scenes (saved progress, wave table and champions, sound,
// ads, Play Games) and NoticeMNG, which opens Main after one second.
using System.Collections.Generic;
using UnityEngine;

public static class SceneNotice
{
    public static void build()
    {
        ProgramDataMNG data = Build.add<ProgramDataMNG>("ProgramDataMNG");
        data.soundOnOff = true;
        // These sizes are read by index elsewhere: the 21 game stats match the Over scene's 21
        // stat labels, and the quest lists need at least 8 entries because the ad achievements
        // read quest count slot 7.
        data.listRuneLevel = filled(12, 0);
        data.listGameStat = filled(21, 0.0);
        data.listItemFinal = filled<Item>(21, null);
        data.listFinalCount = filled(Assets.listFinalItem.Count, 0);
        data.listQuestProgrss = filled(8, 0);
        data.listQuestCount = filled(8, 0);
        data.listQuestSubmitBool = filled(8, false);
        // There are four champion entries, and price index 0 is 0, so the first champion costs
        // nothing.
        data.listChampHave = filled(4, 0);
        data.listChampPrice = new List<int> { 0, 1000, 1500, 2000 };
        data.listAppDown = filled(4, false);

        DataMNG dataMNG = Build.add<DataMNG>("DataMNG");
        dataMNG.textEnemy = Assets.textWave;
        dataMNG.listChampion = new List<Champion>(Assets.listChampion);
        // There is one rate per wave type, in the index order Defence, Health, Speed, Attack, as
        // WaveData.makeMonster reads them. For example, a Defence wave with defence 10 and hp 100
        // spawns monsters with defence 15 and hp 70.
        dataMNG.listPlusRate = new List<float> { 1.5f, 1.5f, 1.5f, 1.5f };
        dataMNG.listMinusRate = new List<float> { 0.7f, 0.7f, 0.7f, 0.7f };
        dataMNG.mClipDisable = Assets.clipDisabled;

        SoundMNG sound = Build.add<SoundMNG>("SoundMNG");
        sound.sfxAudio = source("SfxAudio", sound, null, false);
        sound.bgmAudio = source("BgmAudio", sound, Assets.clipBgm, true);
        sound.bgmAudioOver = source("BgmAudioOver", sound, Assets.clipBgmOver, true);
        sound.upgradeSfxAudio = source("UpgradeSfxAudio", sound, null, false);
        sound.criticalSfxAudio = source("CriticalSfxAudio", sound, null, false);
        sound.bgmAudioVictory = source("BgmAudioVictory", sound, Assets.clipBgmVictory, true);
        sound.buttonSound = Assets.clipButton;
        sound.disabledSound = Assets.clipDisabled;
        sound.bgmSound = Assets.clipBgm;
        sound.upgradeSound = Assets.clipUpgrade;
        sound.getRewardSound = Assets.clipGetReward;
        sound.criticalSound = Assets.clipCritical;
        sound.speedUpFuncActiveSound = Assets.clipSpeedUp;

        Build.add<ThirdPartyAdsMNG>("ThirdPartyAdsMNG");
        Build.add<GPGMNG>("GPGMNG");
        Build.add<NoticeMNG>("NoticeMNG");
    }

    /// <summary>
    /// Returns nCount copies of value. A count of zero or less gives an empty list, and for a
    /// reference type every entry is the same object.
    /// </summary>
    static List<T> filled<T>(int nCount, T value)
    {
        List<T> list = new List<T>();
        for (int i = 0; i < nCount; i++)
        {
            list.Add(value);
        }
        return list;
    }

    /// <summary>An audio source of SoundMNG; music loops and follows the sound setting (BgmControl).</summary>
    static AudioSource source(string strName, SoundMNG sound, AudioClip clip, bool bMusic)
    {
        AudioSource audio = Build.add<AudioSource>(strName, sound.gameObject);
        audio.clip = clip;
        audio.loop = bMusic;
        // Only music sources loop and get BgmControl; the effect sources are built with a null
        // clip and no looping.
        if (bMusic)
        {
            audio.gameObject.AddComponent<BgmControl>();
        }
        return audio;
    }
}
