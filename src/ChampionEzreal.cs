/*
 * Champion with two skills. The first spends MP to fire a homing bullet at a boss or random
 * monster. The second spends MP to spawn a spin attack that is handed this champion. Either skill
 * is refused with a sound while MP is short or its cooldown is still running.
 */
using UnityEngine;

public class ChampionEzreal : Champion {
	public float fSkill1Rate = 200f;

	override public void init() {
		base.init();

		// Slots 1 and 2 of each key list receive that skill's MP cost and base cooldown, so both
		// lists need at least three entries.
		listSkillStrKey1[1] = mpSkill[0].ToString();
		listSkillStrKey1[2] = cooltimeSkillOrg[0].ToString();
		listSkillStrKey2[1] = mpSkill[1].ToString();
		listSkillStrKey2[2] = cooltimeSkillOrg[1].ToString();
	}

	override public void useSkill( int nSkill ) {
		if( nSkill == 0 ) {
			if( mpSkill[0] > fMP || cooltimeSkill[0] > 0 ){
				if( ProgramDataMNG.getInstance().soundOnOff ) {
					GameObject go = GameObject.Instantiate( ResourceMNG.getInstance().prefabAudioSourceHit ) as GameObject;
					go.GetComponent< AudioSourceDestoryer >().fUpdate = 3f;
					AudioSource aBullet = go.GetComponent<AudioSource>();

					aBullet.clip = DataMNG.getInstance().mClipDisable;
					aBullet.Play ();
				}
				return;
			}

			Monster monster = null;
			// The target is looked up before MP is spent, so finding no monster costs nothing.
			setRandomTarget( ref monster );
			if( monster == null ) {
				return;
			}

			fMP -= mpSkill[0];

			// fSkillCooldown is a percent reduction capped at 40: a base of 10 s at 40 gives 6 s.
			cooltimeSkillMax[0] = cooltimeSkillOrg[0] * ( 100f - fSkillCooldown ) / 100f;
			cooltimeSkill[0] = cooltimeSkillMax[0];

			GameObject go0 = GameObject.Instantiate( ChampionMNG.getInstance().goEzrealSkillBullet ) as GameObject;
			go0.transform.position = gameObject.transform.position;
			// With the default fSkill1Rate of 200 the bullet carries twice the attack and
			// penetration 100. mChampion is set afterwards because this init overload does not
			// assign it.
			go0.GetComponent< Bullet >().init( monster, nAttack * ( fSkill1Rate / 100f ), 0, 0, 100f, 0);
			go0.GetComponent< Bullet >().mChampion = this;


		}else if( nSkill == 1 ) {
			if( mpSkill[1] > fMP || cooltimeSkill[1] > 0 ) {
				if( ProgramDataMNG.getInstance().soundOnOff ) {
					GameObject go = GameObject.Instantiate( ResourceMNG.getInstance().prefabAudioSourceHit ) as GameObject;
					go.GetComponent< AudioSourceDestoryer >().fUpdate = 3f;
					AudioSource aBullet = go.GetComponent<AudioSource>();

					aBullet.clip = DataMNG.getInstance().mClipDisable;
					aBullet.Play ();
				}
				return;
			}

			fMP -= mpSkill[1];

			cooltimeSkillMax[1] = cooltimeSkillOrg[1] * ( 100f - fSkillCooldown ) / 100f;
			cooltimeSkill[1] = cooltimeSkillMax[1];

			GameObject go1 = GameObject.Instantiate( ChampionMNG.getInstance().goEzrealSkillUlt ) as GameObject;
			go1.GetComponentInChildren<SkillSpinAttack>().mChampion = this;
		}
	}

	protected override void updateSkillCool () {
		cooltimeSkill[0] -= Time.deltaTime * 1 * GameMNG.fPlaySpeed;
		cooltimeSkill[1] -= Time.deltaTime * 1 * GameMNG.fPlaySpeed;

		ChampionMNG.getInstance().listBtnSkill[0].setCooltime( cooltimeSkill[0] / cooltimeSkillMax[0], cooltimeSkill[0] );
		ChampionMNG.getInstance().listBtnSkill[1].setCooltime( cooltimeSkill[1] / cooltimeSkillMax[1], cooltimeSkill[1] );
	}

	override public bool isAbleUseSkill( int i ) {
		// Only MP is checked here; useSkill also checks the cooldown.
		if( fMP < mpSkill[i] ) {
			return false;
		}
		return true;
	}

	override public float getSkillMp( int i ) {
		return mpSkill[i];
	}

	override public float getSkillCooltimeOrg( int i ) {
		return cooltimeSkillOrg[i];
	}

	override public float getSkillCooltime( int i ) {
		return cooltimeSkill[i];
	}
}
