/*
 * Area hit that each frame checks every live monster and damages those within 0.5 units. Each
 * monster is hit only once while the object lives, for three times the champion's attack with its
 * penetration, and the champion's hit sound plays.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillSpinAttack : MonoBehaviour {
	public Champion mChampion;

	List< Monster > listMonsterHit = new List< Monster >();

	void Update () {
		for( int i = 0; i < GameMNG.getInstance().listMonster.Count; i++ ) {
			hitMonster( GameMNG.getInstance().listMonster[i] );
		}
	}

	private void hitMonster( Monster monster ) {
		if( listMonsterHit.Contains( monster ) ) {
			return;
		}

		if( Vector3.Distance( monster.gameObject.transform.position, gameObject.transform.position ) < 0.5f ) {
			functionHit( monster );

			listMonsterHit.Add( monster );
			if( ProgramDataMNG.getInstance().soundOnOff ) {
				GameObject go = GameObject.Instantiate( ResourceMNG.getInstance().prefabAudioSourceHit ) as GameObject;
				AudioSource aBullet = go.GetComponent<AudioSource>();

				aBullet.clip = mChampion.mSoundHit;
				aBullet.Play ();
			}
		}
	}

	/// <summary>
	/// Virtual so subclasses can change what a hit does; the once-per-monster bookkeeping stays in
	/// hitMonster.
	/// </summary>
	virtual protected void functionHit( Monster monster ) {
		monster.dealDamage( mChampion.nAttack * 3, mChampion.fPenetrate, 0 );
		monster.makeBasicEffect();
	}
}
