/*
 * Stat panel for the current champion. openPnl activates it and calls setChampion, which copies
 * GameMNG.mChampion's stats into labels with fixed formats. setChampion also sets the localized
 * name from ProgramDataMNG.nChampSelect and fills the two skill buttons with that champion's skill
 * key lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class PnlChampionInfo : MonoBehaviour {
	public UISprite spriteChampion;
	public UILabel labelChampName;
	public UILabel labelAttack;
	public UILabel labelAttackSpeed;
	public UILabel labelDefence;
	public UILabel labelCriticalRate;
	public UILabel labelCriticalDamage;
	public UILabel labelPenetrate;
	public UILabel labelVampiric;
	public UILabel labelSkillCooldown;
	public UILabel labelHP;
	public UILabel labelMP;
	public UILabel labelHpRegen;
	public UILabel labelMpRegen;
	public UILabel labelBossDamage;
	public UILabel labelSlow;
	public UILabel labelAdditionalFiveSeconds;
	public UILabel labelSplash;
	public UILabel labelReflect;
	public UILabel labelDeath;
	public UILabel labelNoDamage;
	public UILabel labelCriticalMpRegen;
	public UILabel labelDotDamage;
	
	/// <summary>
	/// Reference taken from GameMNG.mChampion on each setChampion call; the labels do not follow
	/// later stat changes until setChampion runs again.
	/// </summary>
	public Champion championSelect;
	
	public List<BtnSkillUI> listSkill;
	
	public void openPnl()
	{
		gameObject.SetActive (true);
		
		setChampion ();
	}
	
	public void setChampion()
	{
		championSelect = GameMNG.getInstance().mChampion;
		
		// Format strings round for display only. For example, fAttackSpeed 1.23456 shows as 1.235
		// and fDefence 12.5 shows as 12.50%.
		labelAttack.text = championSelect.nAttack.ToString ("0");
		labelAttackSpeed.text = championSelect.fAttackSpeed.ToString ("0.000");
		labelDefence.text = championSelect.fDefence.ToString ("0.00") + "%";
		
		labelCriticalRate.text = championSelect.fCriticalRate.ToString ("0.00") + "%";
		labelCriticalDamage.text = championSelect.fCriticalDamage.ToString ("0.0") + "%";
		labelPenetrate.text = championSelect.fPenetrate.ToString ("0.0") + "%";
		labelVampiric.text = championSelect.fVampiric.ToString ("0.0");
		labelSkillCooldown.text = championSelect.fSkillCooldown.ToString ("0.0") + "%";
		
		labelHP.text = championSelect.fHpMax.ToString ("0");
		labelMP.text = championSelect.fMpMax.ToString ("0");
		labelHpRegen.text = championSelect.fHpRegen.ToString ("0.0");
		labelMpRegen.text = championSelect.fMpRegen.ToString ("0.0");
		
		labelBossDamage.text = championSelect.fBossDamage.ToString ("0") + "%";
		labelSlow.text = championSelect.fSlow.ToString ("0.0") + "%";
		labelAdditionalFiveSeconds.text = championSelect.fAdditionalFiveSeconds.ToString ("0") + "%";
		labelSplash.text = championSelect.fSplash.ToString ("0.0") + "%";
		labelReflect.text = championSelect.fReflect.ToString ("0.0") + "%";
		labelDeath.text = championSelect.fDeath.ToString ("0.0") + "%";
		labelNoDamage.text = championSelect.fNoDamage.ToString ("0.0") + "%";
		labelCriticalMpRegen.text = championSelect.fCriticalMpRegen.ToString ("0.0");
		labelDotDamage.text = championSelect.fDotDamage.ToString ("0") + "%";
		
		
		setChampName ();
		
		// nChampSelect is the sprite index into DataMNG.listChampion, while the stats come from
		// GameMNG.mChampion, so both must refer to the same champion. listSkill needs at least two
		// entries, and each call also hides the shared skill description.
		listSkill [0].setSkill (ProgramDataMNG.getInstance ().nChampSelect, 0, championSelect.listSkillStrKey1);
		listSkill [1].setSkill (ProgramDataMNG.getInstance ().nChampSelect, 1, championSelect.listSkillStrKey2);
	}
	
	public void closePnl()
	{
		gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Maps nChampSelect 0 to 3 to a localization key; any other value falls through without a name
	/// being chosen.
	/// </summary>
	public void setChampName()
	{
		string strName = string.Empty;

		if (ProgramDataMNG.getInstance ().nChampSelect == 0)
		{
			strName = "teemo"; 
		}
		else if (ProgramDataMNG.getInstance().nChampSelect == 1)
		{
			strName ="ezreal"; 
		}
		else if (ProgramDataMNG.getInstance().nChampSelect == 2)
		{
			strName ="heimerdinger"; 
		}
		else if (ProgramDataMNG.getInstance().nChampSelect == 3)
		{
			strName ="kogmaw"; 
		}

		// The key is stored on UILocalize, and value applies the translated text to the label
		// right away.
		labelChampName.GetComponent<UILocalize>().key = strName; 
		
		labelChampName.GetComponent<UILocalize>().value = Localization.Get(strName); 
	}
}
