/*
 * Skill button that sends clicks to the current champion's useSkill, draws the cooldown from the
 * ratio and seconds the champion pushes in, and each frame greys out when the champion reports the
 * skill unusable.
 */
using UnityEngine;

public class BtnSkill : MonoBehaviour {
	public int nSkill;

	public UISprite spriteCooltime;
	public UILabel labelCooltime;

	public void OnClick() {
		// Clicks are ignored while play speed is zero.
		if( GameMNG.fPlaySpeed == 0 ) {
			return;
		}

		GameMNG.getInstance().mChampion.useSkill( nSkill );
	}

	public void setCooltime( float fCooltimeRate, float fTCooltime ) {
		spriteCooltime.fillAmount = fCooltimeRate;
		if( fCooltimeRate <= 0 ) {

			labelCooltime.gameObject.SetActive(false);
		}else {
			labelCooltime.gameObject.SetActive(true);

			// Remaining seconds shown as the whole part plus one: 2.3 shows 3.
			labelCooltime.text = ((int)fTCooltime+1).ToString();
		}
	}

	void Update () {
		if( GameMNG.getInstance().mChampion.isAbleUseSkill( nSkill ) ) {
			gameObject.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true );
		}else{
			gameObject.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true );
		}
	}
}
