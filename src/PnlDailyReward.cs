/*
 * Pays a daily gem reward of 300 plus 100 for each owned champion after the first, saves it, shows
 * both amounts and opens the panel.
 */
using UnityEngine;

public class PnlDailyReward : MonoBehaviour
{
    public UILabel labelReward;
    public UILabel labelAdditional;

    public void openPnl()
    {
        int nReward = 300;
        int nAdditional = 0;
        // Starts at 1, so champion 0, which loading always marks as owned, adds nothing; owning
        // entries 0, 2 and 3 gives 500 in total and 200 additional.
        for (int i = 1; i < ProgramDataMNG.getInstance().listChampHave.Count; i++)
        {
            if (ProgramDataMNG.getInstance().listChampHave[i] == 1)
            {
                nReward += 100;
                nAdditional += 100;
            }
        }

        ProgramDataMNG.getInstance().nDiamond += nReward;
        ProgramDataMNG.getInstance().saveData();
        labelReward.text = nReward.ToString();
        labelAdditional.text = nAdditional.ToString();
        this.gameObject.SetActive(true);
    }
}
