/*
 * Item dictionary panel with one list view per tier; opening it closes the champion and item info
 * panels, and selectTier shows one tier's list and highlights its button.
 */
using UnityEngine;
using System.Collections.Generic;

public class PnlItemDic : MonoBehaviour
{
    public List<BtnDictionaryTier> listBtn;
    public List<GameObject> listListview;

    public void openPnl()
    {
        GameMNG.getInstance().pnlMNG.pnlChampionInfo.closePnl();
        GameMNG.getInstance().pnlMNG.pnlItemInfo.closePnl();
        gameObject.SetActive(true);
    }

    public void closePnl()
    {
        gameObject.SetActive(false);
        GameMNG.getInstance().pnlMNG.setBtnDeactive();
    }

    /// <summary>
    /// Hides every list and resets its button before showing nTier; listBtn must be at least as
    /// long as listListview, and nTier must be in range.
    /// </summary>
    public void selectTier(int nTier)
    {
        for(int i = 0; i < listListview.Count; i++)
        {
            listBtn[i].deactive();
            listListview[i].SetActive(false);
        }

        listListview[nTier].SetActive(true);
        listBtn[nTier].active();
    }
}
