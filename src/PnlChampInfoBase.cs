/*
 * Fills a stats panel from one champion entry in the DataMNG champion list, then passes that
 * champion's two skill key lists to the two skill buttons. Each stat uses a fixed number format,
 * and some get a percent sign appended to the stored value. Before the buttons are set, the mp
 * cost and base cooldown of each skill are written into those key lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class PnlChampInfoBase : MonoBehaviour
{
    public UILabel labelAttack;
    public UILabel labelAttackSpeed;
    public UILabel labelDefence;
    public UILabel labelCriticalRate;
    public UILabel labelCriticalDamage;
    public UILabel labelPenetrate;
    public UILabel labelVampiric;
    public UILabel labelCooltime;
    public UILabel labelHp;
    public UILabel labelMp;
    public UILabel labelHpRegen;
    public UILabel labelMpRegen;
    public UILabel labelBossDamage;
    public UILabel labelAdditionalDamage;
    public UILabel labelSlow;
    public UILabel labelDot;
    public UILabel labelSplash;
    public UILabel labelReflect;
    public UILabel labelInstantDeath;
    public UILabel labelNoDamage;
    public UILabel labelCriticalMpRegen;

    public List<BtnSkillUI> listSkill;

    public void Awake()
    {
    }

    /// <summary>
    /// nIndex must be a valid index into listChampion; BtnChampInfoBase passes the champion
    /// scroll's nSelect, and every label and both skill buttons read from that one entry.
    /// </summary>
    public void setLabelData(int nIndex)
    {
        labelAttack.text = DataMNG.getInstance().listChampion[nIndex].nAttack.ToString("0");
        // Format "0.000" rounds to three decimals, so 1.23456 shows 1.235.
        labelAttackSpeed.text = DataMNG.getInstance().listChampion[nIndex].fAttackSpeed.ToString("0.000");
        // The stored value is shown as is, with "%" appended and no multiplying by 100; 12.5 shows
        // "12.50%".
        labelDefence.text = DataMNG.getInstance().listChampion[nIndex].fDefence.ToString("0.00") + "%";
        labelCriticalRate.text = DataMNG.getInstance().listChampion[nIndex].fCriticalRate.ToString("0.00") + "%";
        labelCriticalDamage.text = DataMNG.getInstance().listChampion[nIndex].fCriticalDamage.ToString("0.0") + "%";
        labelPenetrate.text = DataMNG.getInstance().listChampion[nIndex].fPenetrate.ToString("0.0") + "%";
        labelVampiric.text = DataMNG.getInstance().listChampion[nIndex].fVampiric.ToString("0.0");
        labelCooltime.text = DataMNG.getInstance().listChampion[nIndex].fSkillCooldown.ToString("0.0") + "%";
        labelHp.text = DataMNG.getInstance().listChampion[nIndex].fHpMax.ToString("0");
        labelMp.text = DataMNG.getInstance().listChampion[nIndex].fMpMax.ToString("0");
        labelHpRegen.text = DataMNG.getInstance().listChampion[nIndex].fHpRegen.ToString("0.0");
        labelMpRegen.text = DataMNG.getInstance().listChampion[nIndex].fMpRegen.ToString("0.0");

        // Format "0" rounds to a whole number, so 12.6 shows "13%".
        labelBossDamage.text = DataMNG.getInstance().listChampion[nIndex].fBossDamage.ToString("0") + "%";
        labelAdditionalDamage.text = DataMNG.getInstance().listChampion[nIndex].fAdditionalFiveSeconds.ToString("0") + "%";
        labelSlow.text = DataMNG.getInstance().listChampion[nIndex].fSlow.ToString("0.0") + "%";
        labelDot.text = DataMNG.getInstance().listChampion[nIndex].fDotDamage.ToString("0") + "%";
        labelSplash.text = DataMNG.getInstance().listChampion[nIndex].fSplash.ToString("0.0") + "%";
        labelReflect.text = DataMNG.getInstance().listChampion[nIndex].fReflect.ToString("0.0") + "%";
        labelInstantDeath.text = DataMNG.getInstance().listChampion[nIndex].fDeath.ToString("0.0") + "%";
        labelNoDamage.text = DataMNG.getInstance().listChampion[nIndex].fNoDamage.ToString("0.0") + "%";
        labelCriticalMpRegen.text = DataMNG.getInstance().listChampion[nIndex].fCriticalMpRegen.ToString("0.0");

        // Slots 1 and 2 of each skill key list are overwritten in place with that skill's mp cost
        // and base cooldown as text, so the lists passed to setSkill below hold the current
        // numbers; both lists need at least three entries.
        DataMNG.getInstance().listChampion[nIndex].mOrg.listSkillStrKey1[1] = DataMNG.getInstance().listChampion[nIndex].mOrg.getSkillMp(0).ToString();
        DataMNG.getInstance().listChampion[nIndex].mOrg.listSkillStrKey1[2] = DataMNG.getInstance().listChampion[nIndex].mOrg.getSkillCooltimeOrg(0).ToString();
        DataMNG.getInstance().listChampion[nIndex].mOrg.listSkillStrKey2[1] = DataMNG.getInstance().listChampion[nIndex].mOrg.getSkillMp(1).ToString();
        DataMNG.getInstance().listChampion[nIndex].mOrg.listSkillStrKey2[2] = DataMNG.getInstance().listChampion[nIndex].mOrg.getSkillCooltimeOrg(1).ToString();
        // Button 0 gets skill index 0 with the first key list, and button 1 gets skill index 1
        // with the second, so listSkill needs at least two entries.
        listSkill[0].setSkill(nIndex, 0, DataMNG.getInstance().listChampion[nIndex].mOrg.listSkillStrKey1);
        listSkill[1].setSkill(nIndex, 1, DataMNG.getInstance().listChampion[nIndex].mOrg.listSkillStrKey2);
    }

    /// <summary>
    /// Hides the panel by deactivating its own game object; the labels keep their text until the
    /// next setLabelData call.
    /// </summary>
    public void closePnl()
    {
        gameObject.SetActive(false);
    }
}
