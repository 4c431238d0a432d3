/*
 * Shows one quest row. listClear holds the target count of each tier and listDiamond its gem
 * reward, while nProgress indexes the current tier and nCount is the running count. setLabel
 * redraws the row, and getGem pays out a reached tier and records the new tier in ProgramDataMNG
 * at nPosition.
 */
using System.Collections.Generic;
using UnityEngine;

public class Quest : MonoBehaviour {
    public List<int> listClear;
    public List<int> listDiamond;
    public int nProgress;
    public int nCount;
    public int nPosition;

    public UILabel labelCount;
    public UILabel labelReward;

    public UIButton mBtn;

    public void setLabel()
    {
        // Past the last tier, the row shows as done with a greyed, disabled button and the count
        // against the final target.
        if (nProgress >= listClear.Count)
        {
            labelReward.gameObject.GetComponent<UILocalize>().key = "questDone";
            labelReward.GetComponent<UILocalize>().value = Localization.Get("questDone");
            mBtn.SetState(UIButtonColor.State.Disabled, true);
            mBtn.defaultColor = new Color(1, 1, 1, 0.5f);
            mBtn.pressed = new Color(1, 1, 1, 0.5f);
            labelCount.text = nCount + "/" + listClear[listClear.Count - 1];
            return;
        }
        // The button is enabled only when the count reaches the current tier's target, so 7 of 10
        // stays disabled.
        if (nCount >= listClear[nProgress])
        {
            mBtn.SetState(UIButtonColor.State.Normal, false);
        }
        else
        {
            mBtn.SetState(UIButtonColor.State.Disabled, false);
        }
        labelCount.text = nCount + "/" + listClear[nProgress];
        labelReward.text = listDiamond[nProgress].ToString();
    }

    public void getGem()
    {
        Debug.Log(nPosition);
        if (nProgress >= listClear.Count)
        {
            return;
        }
        // Pays only when the tier target is met; the saved progress slot at nPosition is advanced
        // so that QuestMNG's next Update copies the same value back.
        if (nCount >= listClear[nProgress])
        {
            Debug.Log("clear");
            if (ProgramDataMNG.getInstance().soundOnOff)
            {
                SoundMNG.getInstance().upgradeSfxAudio.PlayOneShot(SoundMNG.getInstance().getRewardSound, 1f);
            }
            ProgramDataMNG.getInstance().listQuestProgrss[nPosition]++;
            ProgramDataMNG.getInstance().nDiamond += listDiamond[nProgress];
            nProgress++;
            ProgramDataMNG.getInstance().saveData();
            RuneUIMNG.getInstance().setUIBtnData();
        }
    }
}
