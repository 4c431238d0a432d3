/*
 * Skill icon button. setSkill stores the skill's text keys, hides the description panel by passing
 * -1 and sets the icon sprite; a click toggles the description for nPosition.
 */
using UnityEngine;
using System.Collections.Generic;

public class BtnSkillUI : MonoBehaviour {
	public SkillDescription description;
	public UISprite mSprite;
	public int nPosition;
	
	public List<string > listStrKey;
	
	public void OnClick()
	{
		description.setSkill (nPosition, listStrKey);
	}
	
	public void setSkill(int nIdxChamp, int nIdxSkill, List<string > listStr)
	{
		listStrKey = listStr;
		
		description.setSkill (-1, listStr);
		mSprite.spriteName = DataMNG.getInstance ().listChampion [nIdxChamp].listSkillSprite [nIdxSkill].name;
	}
}
