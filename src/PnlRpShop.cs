/*
 * RP shop panel with category sub-panels: opening it closes the champion info, dictionary and item
 * info panels, shows the current RP and calls refresh. refresh shows only the sub-panel at
 * nSecondary and highlights that category's button.
 */
using UnityEngine;
using System.Collections.Generic;

public class PnlRpShop : MonoBehaviour
{
    public UILabel labelRp;
    public int nSecondary = 0;
    public List<GameObject> listPnl;
    public List<UISprite> listBtnSprite;

    /// <summary>
    /// Buy buttons also call this after a purchase to update labelRp; nSecondary persists, so the
    /// last category stays selected.
    /// </summary>
    public void openPnl()
    {
        GameMNG.getInstance().pnlMNG.pnlChampionInfo.closePnl();
        GameMNG.getInstance().pnlMNG.pnlItemDic.closePnl();
        GameMNG.getInstance().pnlMNG.pnlItemInfo.closePnl();

        gameObject.SetActive(true);
        labelRp.text = GameMNG.getInstance().nRp + "";
        refresh();
    }

    public void closePnl()
    {
        gameObject.SetActive(false);
        GameMNG.getInstance().pnlMNG.setBtnDeactive();
    }

    public void showSecondary(int nIndex)
    {
        nSecondary = nIndex;
        refresh();
    }

    /// <summary>
    /// listPnl must have an entry at nSecondary; listBtnSprite is matched to it by index.
    /// </summary>
    private void refresh()
    {
        for(int i = 0; i < listPnl.Count; i++)
        {
            listPnl[i].SetActive(false);
        }
        listPnl[nSecondary].SetActive(true);
        for(int i = 0; i < listBtnSprite.Count; i++)
        {
            if(nSecondary == i)
            {
                listBtnSprite[i].spriteName = "Btn_Basic_Selected";
            }
            else
            {
                listBtnSprite[i].spriteName = "Btn_Basic_Default";
            }
        }
    }
}
