/*
 * Passes a click on to the linked champion-selection panel's buy action.
 */
using UnityEngine;

public class BtnChampBuy : MonoBehaviour {
    public PnlSelectChamp mPnlChamp;

    void OnClick()
    {
        mPnlChamp.buyChamp();
    }
}
