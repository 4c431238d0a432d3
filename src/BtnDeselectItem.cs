/*
 * Deselect button that hides the item panel, shows the empty panel and clears the item panel's
 * menu.
 */
using UnityEngine;

public class BtnDeselectItem : MonoBehaviour {

	public GameObject pnlNone;
	public GameObject pnlItem;

	public void onClick()
	{
		pnlItem.SetActive (false);
		pnlNone.SetActive (true);
		pnlItem.GetComponent<PnlItemSelect>().clearMenu ();
	}
}
