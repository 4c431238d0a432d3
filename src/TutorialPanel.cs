/*
 * Pages through a fixed twelve-step tutorial, showing one page at a time with a page counter and
 * disabling the previous and next buttons at the ends. OnEnable resets to the first page. NextBtn
 * and PrevBtn find the active page and move one step. Update re-applies the disabled state on the
 * first and last pages each frame.
 */
using UnityEngine;

public class TutorialPanel : MonoBehaviour
{
	/// <summary>
	/// Navigation indexes pages 0 to 11 directly, so this array needs at least twelve entries; any
	/// extra pages are never reached but still count in the displayed total.
	/// </summary>
	public GameObject[] tutoPage;
	public UIButton prevBtn; 
	public UIButton nextBtn;
	public UILabel pageIndicator;
	
	void OnEnable()
	{
		// Hiding every page first means reopening the panel always restarts at page one, whatever
		// was shown before.
		DeactiveTutoPage();
		tutoPage[0].SetActive(true);
		pageIndicator.text = "1" + "/" + tutoPage.Length;
		prevBtn.SetState(UIButtonColor.State.Disabled, true);
		nextBtn.SetState(UIButtonColor.State.Normal, true);
	}

	void Update ()
	{
		// Runs every frame, so the end buttons are disabled again each frame while the first or
		// last page is shown.
		SetButtonState ();
	}
	
	public void NextBtn()
	{
		// Checks pages in order and acts on the first active one, so if several are active the
		// lowest index wins, and if none is active nothing changes.
		if(tutoPage[0].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[1].SetActive(true);
			// Leaving page one is the only move here that re-enables the previous button.
			prevBtn.SetState(UIButtonColor.State.Normal, true);
			pageIndicator.text = "2" + "/" + tutoPage.Length;
		}
		else if(tutoPage[1].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[2].SetActive(true);
			pageIndicator.text = "3" + "/" + tutoPage.Length;
			
		}
		else if(tutoPage[2].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[3].SetActive(true);
			pageIndicator.text = "4" + "/" + tutoPage.Length;
			
		}
		else if(tutoPage[3].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[4].SetActive(true);
			pageIndicator.text = "5" + "/" + tutoPage.Length;
			
		}
		else if(tutoPage[4].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[5].SetActive(true);
			pageIndicator.text = "6" + "/" + tutoPage.Length;
			
		}
		else if(tutoPage[5].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[6].SetActive(true);
			pageIndicator.text = "7" + "/" + tutoPage.Length;
			
		}
		else if(tutoPage[6].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[7].SetActive(true);
			pageIndicator.text = "8" + "/" + tutoPage.Length;
			
		}
		else if(tutoPage[7].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[8].SetActive(true);
			pageIndicator.text = "9" + "/" + tutoPage.Length;
			
		}
		else if(tutoPage[8].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[9].SetActive(true);
			pageIndicator.text = "10" + "/" + tutoPage.Length;
			
		}
		else if(tutoPage[9].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[10].SetActive(true);
			pageIndicator.text = "11" + "/" + tutoPage.Length;
			
		}
		else if(tutoPage[10].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[11].SetActive(true);
			// Arriving on page twelve disables next, and since no branch matches page twelve,
			// further presses do nothing.
			nextBtn.SetState(UIButtonColor.State.Disabled, true);
			pageIndicator.text = "12" + "/" + tutoPage.Length;
		}
	}
	
	public void PrevBtn()
	{
		// Page one has no branch here, so pressing previous on it does nothing.
		if(tutoPage[1].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[0].SetActive(true);
			prevBtn.SetState(UIButtonColor.State.Disabled, true);
			pageIndicator.text = "1" + "/" + tutoPage.Length;
		}
		else if(tutoPage[2].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[1].SetActive(true);
			pageIndicator.text = "2" + "/" + tutoPage.Length;
			
		}
		else if(tutoPage[3].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[2].SetActive(true);
			pageIndicator.text = "3" + "/" + tutoPage.Length;
			
		}
		else if(tutoPage[4].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[3].SetActive(true);
			pageIndicator.text = "4" + "/" + tutoPage.Length;
			
		}
		else if(tutoPage[5].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[4].SetActive(true);
			pageIndicator.text = "5" + "/" + tutoPage.Length;
			
		}
		else if(tutoPage[6].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[5].SetActive(true);
			pageIndicator.text = "6" + "/" + tutoPage.Length;
			
		}
		else if(tutoPage[7].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[6].SetActive(true);
			pageIndicator.text = "7" + "/" + tutoPage.Length;
			
		}
		else if(tutoPage[8].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[7].SetActive(true);
			pageIndicator.text = "8" + "/" + tutoPage.Length;
			
		}
		else if(tutoPage[9].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[8].SetActive(true);
			pageIndicator.text = "9" + "/" + tutoPage.Length;
			
		}
		else if(tutoPage[10].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[9].SetActive(true);
			pageIndicator.text = "10" + "/" + tutoPage.Length;
			
		}
		else if(tutoPage[11].activeInHierarchy)
		{
			DeactiveTutoPage();
			tutoPage[10].SetActive(true);
			// Leaving the last page re-enables next, which undoes the disable in NextBtn.
			nextBtn.SetState(UIButtonColor.State.Normal, true);
			pageIndicator.text = "11" + "/" + tutoPage.Length;
			
		}
	}
	
	private void DeactiveTutoPage()
	{
		// Every caller hides all pages and then activates one within the same call, so no frame
		// shows two pages.
		for (int i =0; i < tutoPage.Length; i++)
		{
			tutoPage[i].SetActive(false);
		}
	}
	
	private void SetButtonState()
	{
		if(tutoPage[0].activeInHierarchy)
		{
			prevBtn.SetState(UIButtonColor.State.Disabled, true);
		}
		if(tutoPage[11].activeInHierarchy)
		{
			nextBtn.SetState(UIButtonColor.State.Disabled, true);
		}
	}
}
