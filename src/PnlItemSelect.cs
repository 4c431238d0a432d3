/*
 * Lists each combination that uses a given item in a scrolling NGUI grid. setItemMenu shows the
 * panel, destroys the previous rows, adds one row per matching combination together with its
 * index, then resets the scroll.
 */
using UnityEngine;
using System.Collections.Generic;

public class PnlItemSelect : MonoBehaviour
{
	private static PnlItemSelect instance = null;
	
	public static PnlItemSelect getInstance()
	{	
		if ( instance == null ) {
			instance = FindObjectOfType(typeof(PnlItemSelect)) as PnlItemSelect;
		}
		
		return instance;
	}

	public GameObject pnlScroll;
	public GameObject gridItemMenu;

	public GameObject prefabItemMenu;
	public GameObject prefabItemSprite;
	public GameObject prefabMoneyMenu;

	private List<Combination> listCombination;
	private List<GameObject> listMenu = new List<GameObject>();

	public void setItemMenu(Item itemOrg)
	{
		gameObject.SetActive(true);

		clearMenu();

		// The list reference is taken from CombinationMNG on the first call and reused afterwards.
		if(listCombination == null)
			listCombination = CombinationMNG.getInstance().listCombination;

		for(int i=0; i<listCombination.Count; i++)
		{
			if(listCombination[i].isHaving(itemOrg))
			{
				GameObject go = listCombination[i].getMenu(gridItemMenu, i, prefabItemSprite);

				listMenu.Add(go);
			}
		}

		setScrollPosition();
	}

	private void setScrollPosition()
	{
		pnlScroll.GetComponent<UIPanel>().Refresh();
		pnlScroll.transform.localPosition = new Vector3(-6f, -488f, 0f);
		pnlScroll.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);
		gridItemMenu.GetComponent<UIGrid>().Reposition();

		if (listMenu.Count > 0)
		{
			// Offsetting the grid by the first row's own y makes that row land at y 78 in the
			// panel whatever layout Reposition chose.
			gridItemMenu.transform.localPosition = new Vector3(0f, -(listMenu[0].transform.localPosition.y) + 78f, 0f);
		}
	}

	public void clearMenu()
	{
		while(true)
		{
			if(listMenu.Count == 0)
				break;

			Destroy(listMenu[0]);
			listMenu.RemoveAt(0);
		}
	}
}
