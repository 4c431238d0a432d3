/*
 * On click, shows the champion info panel and fills it for the scroll's current selection.
 */
using UnityEngine;

public class BtnChampInfoBase : MonoBehaviour {
    public PnlSelectChamp mScroll;
    public PnlChampInfoBase mPnl;

	void OnClick () {
        mPnl.gameObject.SetActive(true);
        mPnl.setLabelData(mScroll.nSelect);
    }
}
