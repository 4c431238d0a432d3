	/*
	 * A projectile that homes on a monster, moving a fixed step per frame scaled by play speed. On
	 * arrival it hits the target through Monster.dealDamage with the champion and bullet type,
	 * splashes nearby monsters for normal shots, plays the champion's hit sound and destroys
	 * itself. The init overloads fill raw stats, item stats, or champion, target and type.
	 */
	using UnityEngine;

public class Bullet : MonoBehaviour {
	public enum Type {
		Normal,
		Slow,
		AdditionalDamage,
		Dot
	}

	protected Monster monsterTarget;
	protected float nAttack;
	protected float fCritical;
	protected float fCriticalDamage;
	protected float fPenetrate;
	protected float fVampiric;
	public float fSkillCooldown;
	public float nUpgradeAttack;
	public float fBoss;
	public float fSlow;
	public bool bCriticalCooldown;
	public float fSplash;

	public AudioClip mSoundHit;

	public Type mType;

	public Champion mChampion;

	/// <summary>
	/// Goal used until a target is set; it keeps the last seen position once the target goes null.
	/// </summary>
	public Vector3 vecGoal = new Vector3( 0, -2, 0 );

	public float fMoveDistance = 0.2f;

	public bool bSub = false;

	void Update () {

		if( monsterTarget != null) {
			vecGoal = monsterTarget.getPosition();
		}

		Vector3 vec = vecGoal - gameObject.transform.position;
		bool bArrive = false;

		// The step is per frame, not per second: with fMoveDistance 0.2 and play speed 2 the
		// bullet moves 0.4 a frame, and a remaining gap of 0.3 is closed exactly and counts as
		// arrival. At play speed 0 it does not move.
		if( vec.magnitude < fMoveDistance * GameMNG.fPlaySpeed ) {
			vec = vec.normalized * vec.magnitude;
			bArrive = true;
		}else{
			vec = vec.normalized * fMoveDistance * GameMNG.fPlaySpeed;
		}
		transform.position += vec;

		if( bArrive ) {
			dealDamage();
		}

		updateSkill();
	}

	virtual protected void updateSkill() {
	}

	virtual protected void dealDamage() {

		if( monsterTarget != null ) {
			// The integer overload returns 0 to 99, so a critical rate of 90 crits on 90 of 100
			// rolls.
			float fRandom = Random.Range( 0, 100 );

			bool bCritical = false;
			if( mChampion != null ) {
				if( fRandom < mChampion.fCriticalRate ) {
					bCritical = true;
				}
			}

			monsterTarget.dealDamage( mChampion, mType, bCritical, false );

			if( mType == Type.Normal && mChampion.fSplash != 0 ) {
				for( int i = 0; i < GameMNG.getInstance().listMonster.Count; i++ ) {
					// Splash radius grows with upgrade level: level 5 gives 0.5 + 0.1 = 0.6 units.
					// Splash hits never crit, skip the main target and pass true as the last flag.
					if( Vector2.Distance( gameObject.transform.position, GameMNG.getInstance().listMonster[i].gameObject.transform.position ) < 0.5f + 0.02f * GameMNG.getInstance().upgradeMNG.nLevelSplash ) {
						if( GameMNG.getInstance().listMonster[i] != monsterTarget ) {
							GameMNG.getInstance().listMonster[i].dealDamage( mChampion, mType, false, true );
						}
					}
				}
			}
		}

		if( ProgramDataMNG.getInstance().soundOnOff ) {
			GameObject go = GameObject.Instantiate( ResourceMNG.getInstance().prefabAudioSourceHit ) as GameObject;
			AudioSource aBullet = go.GetComponent<AudioSource>();

			aBullet.clip = mChampion.mSoundHit;
			aBullet.Play ();
		}

		Destroy( gameObject );
	}

	public void setTarget( Monster monsterTarget ) {
		this.monsterTarget = monsterTarget;
	}

	public void init( Monster monsterTarget, float nAttack, float fCritical, float fCriticalDamage, float fPenetrate, float fVampiric ) {
		this.monsterTarget = monsterTarget;
		this.nAttack = nAttack;
		this.fCritical = fCritical;
		this.fCriticalDamage = fCriticalDamage;
		this.fPenetrate = fPenetrate;
		this.fVampiric = fVampiric;
		if( monsterTarget != null ) {
			vecGoal = monsterTarget.transform.position;
		}

		setRotation();
	}

	public void setRotation() {
		Vector3 vec = vecGoal - gameObject.transform.position;
		// Angle from the +x axis plus 90 degrees about z: a target straight above gives 90 + 90 =
		// 180.
		float fAngle = Mathf.Atan2 (vec.y, vec.x) * Mathf.Rad2Deg + 90f;
		transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, fAngle));
	}

	public void init( Item item ) {
		this.monsterTarget = item.monsterTarget;
		this.nAttack = item.nAttack;
		this.fCritical = item.fCriticalRate;
		this.fCriticalDamage = item.fCriticalDamage;
		this.fPenetrate = item.fPenetrate;
		this.fVampiric = item.fVampiric;

		this.fSkillCooldown = item.fSkillCooldown;
		this.nUpgradeAttack= item.nUpgradeAttack;
		this.fBoss= item.fBossDamage;
		this.fSlow = item.fSlow;
		this.fSplash = item.fSplash;
	}

	public void init( Champion champ, Monster monster, Type type ) {
		mChampion = champ;
		monsterTarget = monster;
		vecGoal = monster.transform.position;
		mType = type;

		Vector3 vec = monster.transform.position - gameObject.transform.position;
		float fAngle = Mathf.Atan2 (vec.y, vec.x) * Mathf.Rad2Deg + 90f;
		transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, fAngle));
	}

	public void init( Item item, float fAdditional ) {
		this.init(item);
		// Scales item attack by a percentage and truncates it: 150 with fAdditional 40 gives 60.
		nAttack = (int)( item.nAttack * fAdditional / 100f ) ;
	}
}
