// The champion prefabs DataMNG lists: 0 Teemo, 1 Ezreal, 2 Heimerdinger, 3 Kogmaw, with their
// stats, two skills each, their bullets (normal, slow, dot) and hit sounds.
using System.Collections.Generic;
using UnityEngine;

public static partial class Assets
{
    public static List<Champion> listChampion;

    static partial void buildChampions()
    {
        listChampion = new List<Champion>();
        listChampion.Add(champion<ChampionTeemo>("Teemo", new float[] { 50f, 1.0f, 5f, 10f, 150f, 0f }, 1000, 100, new float[] { 30f, 60f }, new float[] { 5f, 20f }));
        listChampion.Add(champion<ChampionEzreal>("Ezreal", new float[] { 45f, 1.2f, 3f, 15f, 150f, 5f }, 900, 120, new float[] { 40f, 80f }, new float[] { 6f, 25f }));
        listChampion.Add(champion<ChampionHeimerdinger>("Heimerdinger", new float[] { 40f, 0.9f, 6f, 5f, 150f, 0f }, 1100, 150, new float[] { 50f, 100f }, new float[] { 8f, 30f }));
        listChampion.Add(champion<ChampionKogmaw>("Kogmaw", new float[] { 55f, 1.1f, 4f, 10f, 175f, 10f }, 950, 110, new float[] { 45f, 90f }, new float[] { 7f, 25f }));
    }

    /// <summary>
    /// A champion prefab; arrStat is attack, attack speed, defence, critical rate, critical damage,
    /// penetrate. HP and MP start full. The skill texts are key, MP, cooldown, description key;
    /// MP and cooldown are filled in by the game.
    /// </summary>
    static T champion<T>(string strName, float[] arrStat, double fHpMax, float fMpMax, float[] mpSkill, float[] cooltimeSkill) where T : Champion
    {
        T champ = Build.prefab("Champion" + strName).AddComponent<T>();
        string strKey = strName.ToLowerInvariant();
        champ.mOrg = champ;
        champ.nAttack = arrStat[0];
        champ.fAttackSpeed = arrStat[1];
        champ.fDefence = arrStat[2];
        champ.fCriticalRate = arrStat[3];
        champ.fCriticalDamage = arrStat[4];
        champ.fPenetrate = arrStat[5];
        champ.fHpMax = fHpMax;
        champ.fHP = fHpMax;
        champ.fMpMax = fMpMax;
        champ.fMP = fMpMax;
        champ.fHpRegen = 10f;
        champ.fMpRegen = 10f;
        champ.mpSkill = mpSkill;
        champ.cooltimeSkillOrg = cooltimeSkill;
        champ.listSkillSprite = new Sprite[] { new Sprite("Skill_" + strName + "_1"), new Sprite("Skill_" + strName + "_2") };
        champ.listSkillStrKey1 = new List<string> { strKey + "Skill1", "", "", strKey + "Skill1Desc" };
        champ.listSkillStrKey2 = new List<string> { strKey + "Skill2", "", "", strKey + "Skill2Desc" };
        champ.goBulletNormal = bullet("Bullet" + strName, Bullet.Type.Normal);
        champ.goBulletSlow = bullet("Bullet" + strName + "Slow", Bullet.Type.Slow);
        champ.goBulletDot = bullet("Bullet" + strName + "Dot", Bullet.Type.Dot);
        champ.mSoundHit = new AudioClip("Hit" + strName, 0.3f);
        champ.mSoundHitSkill = new List<AudioClip> { new AudioClip("Hit" + strName + "Skill", 0.5f) };
        return champ;
    }

    static GameObject bullet(string strName, Bullet.Type type)
    {
        Bullet bullet = Build.prefab(strName).AddComponent<Bullet>();
        bullet.mType = type;
        return bullet.gameObject;
    }
}
