/*
 * Popup that shows one skill's text and toggles closed when the same position is requested twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillDescription : MonoBehaviour {
	private int nShow = -1;
	
	public List <UILabel> listLabel;
	public void setSkill(int nPosition, List<string > listStr)
	{
		// The popup hides and resets when passed -1, or when it is already open on the same
		// position, so a second click on one skill button closes it. Otherwise listStr needs at
		// least four entries: indexes 0 and 3 are localization keys, index 1 is shown after "MP"
		// and index 2 before "s".
		if (nPosition == -1||(gameObject.activeSelf&&nShow == nPosition)) 
		{
			nShow = -1;
			this.gameObject.SetActive(false);
			return;
		}
		
		this.gameObject.SetActive(true);
		listLabel[0].gameObject.GetComponent<UILocalize>().key = listStr[0];
		listLabel[0].gameObject.GetComponent<UILocalize>().value = Localization.Get(listStr[0]);

		listLabel[1].text = "MP" + listStr[1]; 
		listLabel[2].text = listStr[2]+"s"; 
		
		listLabel[3].gameObject.GetComponent<UILocalize>().key = listStr[3];
		listLabel[3].gameObject.GetComponent<UILocalize>().value = Localization.Get(listStr[3]);
		
		nShow = nPosition;


		for (int a=0; a<listStr.Count; a++) 
		{
			Debug.Log(listStr[a]);
		}
	}
}
