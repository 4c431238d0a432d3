/*
 * One rune upgrade button. setUIBtnData derives the price and bonus from a level, then refreshes
 * the labels and the enabled state. upgradeRune spends diamonds, raises the rune at nPosition,
 * saves, and asks RuneUIMNG to refresh every button.
 */
using UnityEngine;

public class RuneUIButton : MonoBehaviour {

	public int nPrice;
	public float nValue;

	public UIButton btnUpgrade;
	public UILabel labelPrice;
	public UILabel labelValue;
	public bool bPercent;

	public float fTerm;
	public int nDecimal;
	public int nPosition;

	public void setUIBtnData(int nLevel){

			// Price grows by 10 per level, and the value shown is the level times fTerm. Example:
			// level 4 with fTerm 0.5 costs 50 and shows +2.0 when nDecimal is 1.
			nPrice = 10 + (nLevel * 10);
			nValue = (nLevel * fTerm);
			labelPrice.text = nPrice.ToString();


			if( nDecimal == 0 )
				labelValue.text = "+"+nValue.ToString("0");
			else if( nDecimal == 1 )
				labelValue.text = "+"+nValue.ToString("0.0");
			else if( nDecimal == 2 )
				labelValue.text = "+"+nValue.ToString("0.00");
			else if( nDecimal == 3 )
				labelValue.text = "+"+nValue.ToString("0.000");

			if( bPercent ){
				labelValue.text += "%";
			}


			if( nPrice > ProgramDataMNG.getInstance().nDiamond ){
				btnUpgrade.SetState(UIButtonColor.State.Disabled, true);
			}else{
				btnUpgrade.SetState(UIButtonColor.State.Normal, true);
			}

			// The cap check runs last, so MAX and the disabled state override the affordability
			// result above.
			if( ProgramDataMNG.getInstance().listRuneLevel[nPosition] >= 100){
			    btnUpgrade.SetState(UIButtonColor.State.Disabled, true);
				labelPrice.text = "MAX";
			}
	}


	public void upgradeRune()
	{
		// Uses nPrice from the latest setUIBtnData call. A rune already at 100 stays unchanged and
		// costs nothing.
		if(ProgramDataMNG.getInstance().nDiamond >= nPrice) {
			if(ProgramDataMNG.getInstance().listRuneLevel[nPosition] >= 100){
				return;
			}
			if(ProgramDataMNG.getInstance().soundOnOff){
				SoundMNG.getInstance().upgradeSfxAudio.PlayOneShot(SoundMNG.getInstance().upgradeSound, 1.0f);
			}
			ProgramDataMNG.getInstance().nDiamond -= nPrice;
			ProgramDataMNG.getInstance().listRuneLevel[nPosition]++;
			ProgramDataMNG.getInstance().saveData();
			RuneUIMNG.getInstance().setUIBtnData();
		}
	}
}
