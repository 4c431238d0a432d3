/*
 * Drives a continue-style button whose action depends on mType. Ad starts a rewarded ad, Gem
 * spends 100 diamonds to resume the game, and Result or Victory open the matching end screen.
 * setBtnState greys out the Gem button when the player holds fewer than 100 diamonds, and OnClick
 * checks the same threshold again before charging.
 */
using UnityEngine;

public class BtnContinue : MonoBehaviour {
	public enum Type
	{
		Ad,
		Gem,
		Result,
		Victory,
	}
	public Type mType;

	public void setBtnState()
	{
		if (mType == Type.Gem) 
		{
			if(ProgramDataMNG.getInstance().nDiamond < 100)
			{
				Debug.Log("btnDisable");
				GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
				GetComponent<UIButton>().defaultColor = new Color(0.5f,0.5f,0.5f);
				GetComponent<UIButton>().pressed = new Color(0.5f,0.5f,0.5f);
			}
			else
			{
				GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
				GetComponent<UIButton>().defaultColor = new Color(1,1,1);
				GetComponent<UIButton>().pressed = new Color(1,1,1);
			}
		}
	}
	
	public void OnClick()
	{
		Debug.Log (mType);
		if (mType == Type.Ad) 
		{
				// nAdType is set before RewardShow is called. The game does not resume here;
				// afterViewedAD is the method that calls continueGame.
				ThirdPartyAdsMNG.getInstance().nAdType = 4;
				ThirdPartyAdsMNG.getInstance().RewardShow();
		} 
		else if (mType == Type.Gem) 
		{
			if(ProgramDataMNG.getInstance().nDiamond < 100)
			{
				return;
			}
			else
			{
				// Diamonds are deducted and saved before the game resumes. With exactly 100
				// diamonds the balance drops to 0.
				ProgramDataMNG.getInstance().nDiamond -= 100; 	
				ProgramDataMNG.getInstance().saveData();
				GameMNG.getInstance().continueGame();
			}
		}
		else if( mType == Type.Result)
		{
			GameMNG.getInstance().showResult();
		}
		else if( mType == Type.Victory)
		{
			GameMNG.getInstance().showVictory();
		}
	}
	
	public void afterViewedAD()
	{
		GameMNG.getInstance ().continueGame ();
		
	}
}
