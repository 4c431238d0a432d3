/*
 * Keeps the final-tier slots. addItem raises counts when a final item is obtained, setStat applies
 * each owned copy to a champion, and refresh redraws every slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class FinalTierMNG : MonoBehaviour {
    public List<FinalSlot> listFinalSlot = new List<FinalSlot>();

    public void addItem(Item item)
    {
        for (int a = 0; a < listFinalSlot.Count; a++)
        {
            // Every slot whose itemOrg matches is incremented. If nothing matches, no count
            // changes, but the sound still plays.
            if (listFinalSlot[a].itemOrg == item)
            {
                listFinalSlot[a].addItem();
            }
        }
        if (ProgramDataMNG.getInstance().soundOnOff)
        {
            // A one-off audio object plays the pickup clip, and its AudioSourceDestoryer is given
            // fUpdate = 3.
            GameObject goSound = Instantiate(ResourceMNG.getInstance().prefabAudioSourceHit) as GameObject;
            goSound.GetComponent<AudioSourceDestoryer>().fUpdate = 3;
            AudioSource audio = goSound.GetComponent<AudioSource>();
            audio.clip = GameMNG.getInstance().mClipGetItemFinal;
            audio.Play();
        }
    }

    public void setStat(Champion champion)
    {
        for (int a = 0; a < listFinalSlot.Count; a++)
        {
            // Runs once per owned copy, so a slot with nCount 0 contributes nothing and one with
            // nCount 2 applies the item twice.
            for (int b = 0; b < listFinalSlot[a].nCount; b++)
            {
                champion.setStat(listFinalSlot[a].itemOrg);
                BtnUpgrade.TypeUpgrade type = listFinalSlot[a].itemOrg.mType;
                // The upgrade bonus is nUpgradeAttack times the level of the upgrade line matching
                // the item type, and it is always added to nAttack. For example, nUpgradeAttack 5,
                // nLevelAttack 3 and nCount 2 add 15 twice, 30 in all.
                float nPluseAttack = 0;
                if (type == BtnUpgrade.TypeUpgrade.AttackType)
                {
                    nPluseAttack += (listFinalSlot[a].itemOrg.nUpgradeAttack * GameMNG.getInstance().upgradeMNG.nLevelAttack);
                }
                else if (type == BtnUpgrade.TypeUpgrade.CriType)
                {
                    nPluseAttack += (listFinalSlot[a].itemOrg.nUpgradeAttack * GameMNG.getInstance().upgradeMNG.nLevelCri);
                }
                else if (type == BtnUpgrade.TypeUpgrade.SpeedType)
                {
                    nPluseAttack += (listFinalSlot[a].itemOrg.nUpgradeAttack * GameMNG.getInstance().upgradeMNG.nLevelSpeed);
                }
                else if (type == BtnUpgrade.TypeUpgrade.DefType)
                {
                    nPluseAttack += (listFinalSlot[a].itemOrg.nUpgradeAttack * GameMNG.getInstance().upgradeMNG.nLevelDef);
                }
                else if (type == BtnUpgrade.TypeUpgrade.UtilType)
                {
                    nPluseAttack += (listFinalSlot[a].itemOrg.nUpgradeAttack * GameMNG.getInstance().upgradeMNG.nLevelUtil);
                }
                champion.nAttack += nPluseAttack;
            }
        }
        
    }

    public void refresh()
    {
        for (int a = 0; a < listFinalSlot.Count; a++)
        {
            listFinalSlot[a].refresh();
        }
    }
}
