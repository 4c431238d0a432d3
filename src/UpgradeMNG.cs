/*
 * Holds the in-game upgrade levels and their labels. upgradeInGame raises one level per call,
 * refuses the five capped types at 30, then refreshes every label through setPnlData.
 * setUpgradeLevel writes a level by numeric code without touching the labels, so setPnlData must
 * run afterwards for the panel to match.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeMNG : MonoBehaviour {
	public int nLevelAttack;
	public int nLevelCri;
	public int nLevelSpeed;
	public int nLevelUtil;
	public int nLevelDef;
	public int nLevelGold;
	public int nLevelSlow;
	public int nLevelAdditional;
	public int nLevelSplash;
	public int nLevelMpRegen;

	public UILabel labelLevelAttack;
	public UILabel labelLevelCri;
	public UILabel labelLevelSpeed;
	public UILabel labelLevelUtil;
	public UILabel labelLevelDef;
	public UILabel labelLevelGold;
	public UILabel labelLevelSlow;
	public UILabel labelLevelAdditional;
	public UILabel labelLevelSplash;
	public UILabel labelLevelMpRegen;
	
	public List<BtnUpgrade> listBtn;
	
	/// <summary>
	/// Returns false only for a capped type already at 30. The five uncapped types and any
	/// unmatched value always succeed and still refresh the labels.
	/// </summary>
	public bool upgradeInGame( BtnUpgrade.TypeUpgrade type)
	{
		if (type == BtnUpgrade.TypeUpgrade.AttackType) 
		{
			nLevelAttack++;
		} 
		else if (type == BtnUpgrade.TypeUpgrade.CriType) 
		{
			nLevelCri++;
		} 
		else if (type == BtnUpgrade.TypeUpgrade.SpeedType) 
		{
			nLevelSpeed++;
		} 
		else if (type == BtnUpgrade.TypeUpgrade.UtilType) 
		{
			nLevelUtil++;
		} 
		else if (type == BtnUpgrade.TypeUpgrade.DefType) 
		{
			nLevelDef++;
		}
		else if (type == BtnUpgrade.TypeUpgrade.GetGold) 
		{
			if(nLevelGold >= 30)
			{
				return false;
			}
			else{
				nLevelGold++;
			}
		}
		else if (type == BtnUpgrade.TypeUpgrade.EnemySpeed) 
		{
			if(nLevelSlow >= 30)
			{
				return false;
			}
			else{
				nLevelSlow++;
			}
		}
		else if (type == BtnUpgrade.TypeUpgrade.AdditionalAttack) 
		{
			if(nLevelAdditional >= 30)
			{
				return false;
			}
			else{
				nLevelAdditional++;
			}
		}
		else if (type == BtnUpgrade.TypeUpgrade.Splash) 
		{
			if(nLevelSplash >= 30)
			{
				return false;
			}
			else{
				nLevelSplash++;
			}
		}
		else if (type == BtnUpgrade.TypeUpgrade.MpRegen) 
		{
			if(nLevelMpRegen >= 30)
			{
				return false;
			}
			else{
				nLevelMpRegen++;
			}
		}
		
		setPnlData ();	
			
		return true;
	}
	
	public void setPnlData()
	{
		labelLevelAttack.text = "Lv. " + nLevelAttack.ToString(); 
		labelLevelCri.text = "Lv. " + nLevelCri.ToString(); 
		labelLevelSpeed.text = "Lv. " + nLevelSpeed.ToString(); 
		labelLevelUtil.text = "Lv. " + nLevelUtil.ToString(); 
		labelLevelDef.text = "Lv. " + nLevelDef.ToString();
		// Gold and slow levels are shown as percentages.
		labelLevelGold.text = nLevelGold.ToString() + "%";
		labelLevelSlow.text = nLevelSlow.ToString() + "%";
		// Additional is shown as level times 0.1 seconds, so level 15 shows 1.5s. Splash uses the
		// same 0.1 scale with no unit.
		labelLevelAdditional.text = (nLevelAdditional * 0.1f).ToString() + "s";
		labelLevelSplash.text = (nLevelSplash * 0.1f).ToString();
		labelLevelMpRegen.text = nLevelMpRegen.ToString();
	}
	
	
	/// <summary>
	/// Codes follow BtnUpgrade.TypeUpgrade values 0 to 9, and other codes are ignored. No cap is
	/// applied, so a stored level above 30 is kept as is.
	/// </summary>
	public void setUpgradeLevel(int nType, int nLevel)
	{
		if (nType == 0) {
			nLevelAttack = nLevel;
		} else if (nType == 1) {
			nLevelCri = nLevel;
		} else if (nType == 2) {
			nLevelSpeed = nLevel;
		} else if (nType == 3) {
			nLevelUtil = nLevel;
		} else if (nType == 4) {
			nLevelDef = nLevel;
		} else if (nType == 5) {
			nLevelMpRegen = nLevel;
		}
		else if (nType == 6) {
			nLevelGold = nLevel;
		}
		else if (nType == 7) {
			nLevelSlow = nLevel;
		}
		else if (nType == 8) {
			nLevelAdditional = nLevel;
		}
		else if (nType == 9) {
			nLevelSplash = nLevel;
		}
	}
}
