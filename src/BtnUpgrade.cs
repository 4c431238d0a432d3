/*
 * In-game upgrade button that buys one level of mType for nPrice gold through
 * GameMNG.upgradeIngame. On success the price rises by nGap, and refresh recomputes it from
 * scratch as nPriceOrg + nGap * nLevel. Update re-checks every frame whether the button is
 * enabled, and disables it when gold is short or the type has reached its cap.
 */
using UnityEngine;

public class BtnUpgrade : MonoBehaviour {
	/// <summary>
	/// Values 0 to 9 match the nType codes that UpgradeMNG.setUpgradeLevel maps to the same levels.
	/// </summary>
	public enum TypeUpgrade
	{
		AttackType = 0,
		CriType = 1,
		SpeedType = 2,
		UtilType = 3,
		DefType = 4,
		MpRegen = 5,
		GetGold = 6,
		EnemySpeed = 7,
		AdditionalAttack = 8,
		Splash = 9,
	}
	
	public int nLevel;
	public int nPriceOrg;
	public int nPrice;
	public int nGap;
	public UILabel labelPrice;
	public TypeUpgrade mType;
	
	// Use this for initialization
	void Start () {
		labelPrice.text = nPrice.ToString();
	}
	
	void Update()
	{
		SetBtnState ();
	}
	
	public void OnClick()
	{
		if (GameMNG.getInstance ().upgradeIngame (mType, nPrice)) 
		{
			if(ProgramDataMNG.getInstance().soundOnOff)
			{
				SoundMNG.getInstance().upgradeSfxAudio.PlayOneShot(SoundMNG.getInstance().upgradeSound);
			}
			
			nLevel++;
			nPrice += nGap;

		}
		
		// The label is rewritten even when the purchase fails; for capped types, SetBtnState in
		// the next Update replaces it with Max.
		labelPrice.text = nPrice.ToString ();

	}
	
	public void SetBtnState()
	{
		if (nPrice > GameMNG.getInstance ().nGold||isMaxLevel()) 
		{
			gameObject.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
			if(isMaxLevel())
			{
				labelPrice.text = "Max";
			}
		}
		else if (nPrice <= GameMNG.getInstance ().nGold) 
		{
			gameObject.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
		}
	}
	
	/// <summary>
	/// Only GetGold, EnemySpeed, AdditionalAttack, Splash and MpRegen cap at level 30, and their
	/// levels are read from UpgradeMNG rather than from this button's nLevel. The other types never
	/// report max.
	/// </summary>
	bool isMaxLevel()
	{
		if(mType == TypeUpgrade.GetGold)
		{
			if(GameMNG.getInstance().upgradeMNG.nLevelGold >= 30)
			{
				return true;
			}
		}
		else if(mType == TypeUpgrade.EnemySpeed)
		{
			if(GameMNG.getInstance().upgradeMNG.nLevelSlow >= 30)
			{
				return true;
			}
		}
		else if(mType == TypeUpgrade.AdditionalAttack)
		{
			if(GameMNG.getInstance().upgradeMNG.nLevelAdditional >= 30)
			{
				return true;
			}
		}
		else if(mType == TypeUpgrade.Splash)
		{
			if(GameMNG.getInstance().upgradeMNG.nLevelSplash >= 30)
			{
				return true;
			}
		}
		else if(mType == TypeUpgrade.MpRegen)
		{
			if(GameMNG.getInstance().upgradeMNG.nLevelMpRegen >= 30)
			{
				return true;
			}
		}
		
		return false;
	}
	
	public void refresh()
	{
		// Example: nPriceOrg 100, nGap 50 and nLevel 3 give 250.
		nPrice = nPriceOrg + nGap * nLevel;
		labelPrice.text = nPrice.ToString ();
		SetBtnState ();
	}
}
