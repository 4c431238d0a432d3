	/*
	 * A champion that fires normal shots at the nearest monster on an attack-speed timer. When
	 * those stats are nonzero, it also fires slow, extra-damage and damage-over-time shots at a
	 * boss or a random monster on a timed interval. Each frame it also regenerates HP and MP and
	 * pushes skill cooldowns into the two skill buttons. Stats are rebuilt by copying the mOrg
	 * template, adding item stats, then applying rune levels and caps. Monster hits are reduced by
	 * defence, may be nullified or reflected, and call gameOver once HP drops below zero. The base
	 * skill methods only log or report unusable, and subclasses override them.
	 */
	using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class Champion : MonoBehaviour {

	public Monster monsterTargetNormal;

	/// <summary>
	/// setStatInit copies its values back, leaving current HP and MP untouched.
	/// </summary>
	public Champion mOrg;

	public float nAttack;
	public float fAttackSpeed;
	public float fDefence;
	public float fCriticalRate;
	public float fCriticalDamage;
	public float fPenetrate;
	public float fVampiric;
	public float fSkillCooldown;
	public double fHP;
	public float fMP;

	public double fHpMax;
	public float fMpMax;
	public float fHpRegen;
	public float fMpRegen;
	public float fBossDamage;

	public float fSlow;
	public float fAdditionalFiveSeconds;
	public float fSplash;
	public float fReflect;
	public float fDeath;
	public float fNoDamage;
	public float fCriticalMpRegen;
	public float fDotDamage;

	private float fUpdate;
	private float fUpdateSlow;
	private float fUpdateAdditionalDamage;
	private float fUpdateDot;

	public Monster monsterTargetSlow;
	public Monster monsterTargetAdditionalDamage;
	public Monster monsterTargetDot;


	public GameObject goBulletNormal;
	public GameObject goBulletSlow;
	public GameObject goBulletDot;

	public Sprite[] listSkillSprite;

	public List< string > listSkillStrKey1;
	public List< string > listSkillStrKey2;

	public AudioClip mSoundHit;
	public List< AudioClip > mSoundHitSkill;

	/// <summary>
	/// Static, so it is shared by every champion, and each champion's Update decrements it.
	/// </summary>
	public static float fDeathUpdate;

	public float[]mpSkill;

	public float[] cooltimeSkillOrg;
	/// <summary>
	/// Reduced cooldown recorded when a skill is used; it stays 0 until then.
	/// </summary>
	protected float[] cooltimeSkillMax = new float[] { 0f,0f };
	protected float[] cooltimeSkill = new float[] { 0f,0f };


	virtual public void init() {
		gameObject.transform.position = new Vector3( -0.211f, 1.9f, 0f );
	}

	virtual protected void Update () {
		updateAttack();
		updateSlow();
		updateAdditionalDamage();
		updateDot();
		updateRecover();
		updateSkillCool();

		fDeathUpdate -= Time.deltaTime * GameMNG.fPlaySpeed;
	}

	virtual public void updateAttack() {
		// Attack accumulator: attack speed 2.5 over a 0.5 s frame adds 1.25, firing one shot and
		// leaving 0.25. Larger frames can fire several shots in one call.
		fUpdate += Time.deltaTime * fAttackSpeed * GameMNG.fPlaySpeed;

		while( true ) {
			if( fUpdate > 1 ) {
				if( monsterTargetNormal == null ) {
					// The same target is kept until it goes null, then the nearest monster is
					// picked.
					setTarget( ref monsterTargetNormal );
				}
				makeBullet( monsterTargetNormal, ref fUpdate, 1, Bullet.Type.Normal );
			}else{
				break;
			}
		}
	}

	virtual public void updateSlow() {
		if( fSlow == 0 ) {
			return;
		}
		fUpdateSlow += Time.deltaTime * 1 * GameMNG.fPlaySpeed;
		while( true ) {
			// The interval shrinks 0.1 s per upgrade level, so level 10 fires every 4 s. The slow,
			// extra-damage and dot timers use the same formula but accumulate separately.
			if( fUpdateSlow > ( 5 - 0.1f * GameMNG.getInstance().upgradeMNG.nLevelAdditional ) ) {
				setRandomTarget( ref monsterTargetSlow );
				makeBullet( monsterTargetSlow, ref fUpdateSlow, ( 5 - 0.1f * GameMNG.getInstance().upgradeMNG.nLevelAdditional ), Bullet.Type.Slow );
			}else{
				break;
			}
		}
	}	

	virtual public void updateAdditionalDamage() {
		if( fAdditionalFiveSeconds == 0 ) {
			return;
		}
		fUpdateAdditionalDamage += Time.deltaTime * 1 * GameMNG.fPlaySpeed;
		while( true ) {
			if( fUpdateAdditionalDamage > ( 5 - 0.1f * GameMNG.getInstance().upgradeMNG.nLevelAdditional ) ) {
				setRandomTarget( ref monsterTargetAdditionalDamage );
				makeBullet( monsterTargetAdditionalDamage, ref fUpdateAdditionalDamage, ( 5 - 0.1f * GameMNG.getInstance().upgradeMNG.nLevelAdditional ), Bullet.Type.AdditionalDamage );
			}else{
				break;
			}
		}
	}

	virtual public void updateDot() {
		if( fDotDamage == 0 ) {
			return;
		}
		fUpdateDot += Time.deltaTime * 1 * GameMNG.fPlaySpeed;
		while( true ) {
			if( fUpdateDot > ( 5 - 0.1f * GameMNG.getInstance().upgradeMNG.nLevelAdditional ) ) {
				setRandomTarget( ref monsterTargetDot );
				makeBullet( monsterTargetDot, ref fUpdateDot, ( 5 - 0.1f * GameMNG.getInstance().upgradeMNG.nLevelAdditional ), Bullet.Type.Dot );
			}else{
				break;
			}
		}
	}

	public void updateRecover() {
		// Regen stats are per five seconds: fHpRegen 10 restores 2 HP a second at normal speed.
		recoverHp( ( fHpRegen * GameMNG.fPlaySpeed * Time.deltaTime ) /5 );
		recoverMp( ( fMpRegen * GameMNG.fPlaySpeed * Time.deltaTime ) /5 );
	}

	virtual protected void updateSkillCool() {
		// Remaining time keeps falling below zero, and BtnSkill treats any ratio at or below zero
		// as ready.
		cooltimeSkill[0] -= Time.deltaTime * 1 * GameMNG.fPlaySpeed;
		cooltimeSkill[1] -= Time.deltaTime * 1 * GameMNG.fPlaySpeed;

		ChampionMNG.getInstance().listBtnSkill[0].setCooltime( cooltimeSkill[0] / cooltimeSkillMax[0], cooltimeSkill[0] );
		ChampionMNG.getInstance().listBtnSkill[1].setCooltime( cooltimeSkill[1] / cooltimeSkillMax[1], cooltimeSkill[1] );
	}

	private void setTarget( ref Monster monster ) {
		// Monsters 99 or more units away are never chosen; if none is closer, the reference stays
		// as passed.
		float fDis = 99;
		for( int i = 0; i < GameMNG.getInstance().listMonster.Count; i++ ) {
			float f = Vector2.Distance( gameObject.transform.position, GameMNG.getInstance().listMonster[i].getPosition() );

			if( fDis > f ) {
				fDis = f;
				monster = GameMNG.getInstance().listMonster[i];
			}
		}
	}

	protected void setRandomTarget( ref Monster monster ) {
		// With no monsters the reference is left as it was, which may be an earlier target.
		if( GameMNG.getInstance().listMonster.Count == 0 ) {
			return;
		}

		for( int i = 0; i < GameMNG.getInstance().listMonster.Count; i++ ) {
			// The first boss in the list always wins over a random pick.
			if( GameMNG.getInstance().listMonster[i].bBoss ) {
				monster = GameMNG.getInstance().listMonster[i];
				return;
			}
		}

		int n = Random.Range( 0, GameMNG.getInstance().listMonster.Count );
		monster = GameMNG.getInstance().listMonster[n];
	}

	private void makeBullet( Monster monster, ref float fU, float max, Bullet.Type type ) {
		if( monster == null ) {
			// Without a target the timer is parked 0.1 below its threshold, so the calling loop
			// ends and a retry comes once another 0.1 accumulates, instead of banking shots.
			fU = max-0.1f;
			return;
		}
		GameObject goBullet = null;
		// Normal and extra-damage shots share one prefab; the type passed to init tells them
		// apart.
		if( type == Bullet.Type.Normal || type == Bullet.Type.AdditionalDamage ) {
			goBullet = GameObject.Instantiate( goBulletNormal ) as GameObject;
		}else if( type == Bullet.Type.Dot ){
			goBullet = GameObject.Instantiate( goBulletDot ) as GameObject;
		}else if( type == Bullet.Type.Slow ){
			goBullet = GameObject.Instantiate( goBulletSlow ) as GameObject;
		}
		goBullet.transform.position = gameObject.transform.position;

		goBullet.GetComponent<Bullet>().init( this, monster, type );

		// Turns the champion itself to face the target; the bullet sets its own rotation in init.
		Vector3 vec = monster.transform.position - gameObject.transform.position;
		float fAngle = Mathf.Atan2 (vec.y, vec.x) * Mathf.Rad2Deg + 90f;
		transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, fAngle));



		// Subtracting rather than zeroing keeps leftover time, so the shot rate stays steady
		// across frames.
		fU = fU - max;
	}

	/// <summary>
	/// Adds onto the current values, so a second pass without setStatInit stacks items twice. Only
	/// max HP and MP change here, not current HP and MP.
	/// </summary>
	public void setStat( Item item ) {
		if( item == null ) {
			return;
		}

		nAttack += item.nAttack;
		// Item attack speed is a percentage: 20 adds 0.2 shots per second.
		fAttackSpeed += item.fAttackSpeed / 100f;
		fDefence += item.fDefence;
		fCriticalRate += item.fCriticalRate;
		fCriticalDamage += item.fCriticalDamage;
		fPenetrate += item.fPenetrate;
		fVampiric += item.fVampiric;
		fSkillCooldown += item.fSkillCooldown;
		fHpRegen += item.fHpRegen;
		fMpRegen += item.fMpRegen;
		fBossDamage += item.fBossDamage;
		fSlow += item.fSlow;
		fAdditionalFiveSeconds += item.fAdditionalFiveSeconds;
		fSplash += item.fSplash;
		fReflect += item.fReflect;
		fDeath += item.fDeath;
		fNoDamage += item.fNoDamage;
		fCriticalMpRegen += item.fCriticalMpRegen;
		fDotDamage += item.fDotDamage;
		fHpMax += item.fHP;
		fMpMax += item.fMP;
	}

	public void setStatInit() {
		nAttack = mOrg.nAttack;
		fAttackSpeed = mOrg.fAttackSpeed;
		fDefence = mOrg.fDefence;
		fCriticalRate = mOrg.fCriticalRate;
		fCriticalDamage = mOrg.fCriticalDamage;
		fPenetrate = mOrg.fPenetrate;
		fVampiric = mOrg.fVampiric;
		fSkillCooldown = mOrg.fSkillCooldown;
		fHpMax = mOrg.fHpMax;
		fMpMax = mOrg.fMpMax;
		fHpRegen = mOrg.fHpRegen;
		fMpRegen = mOrg.fMpRegen;
		fBossDamage = mOrg.fBossDamage;
		fSlow = mOrg.fSlow;
		fAdditionalFiveSeconds = mOrg.fAdditionalFiveSeconds;
		fSplash = mOrg.fSplash;
		fReflect = mOrg.fReflect;
		fDeath = mOrg.fDeath;
		fNoDamage = mOrg.fNoDamage;
		fCriticalMpRegen = mOrg.fCriticalMpRegen;
		fDotDamage = mOrg.fDotDamage;
	}

	public void setStatFinal() {
		// Rune bonuses: attack, max HP and HP regen grow 1% per level multiplicatively, so level
		// 10 gives x1.10. Max MP and MP regen grow 0.5% per level, and the other stats add flat
		// amounts, such as 0.005 attack speed per level.
		nAttack *= 1 + ProgramDataMNG.getInstance().listRuneLevel[0] * 1f / 100f;
		fAttackSpeed += ProgramDataMNG.getInstance().listRuneLevel[1] * 5f / 1000f;
		fDefence += ProgramDataMNG.getInstance().listRuneLevel[2] * 0.1f;
		fCriticalRate += ProgramDataMNG.getInstance().listRuneLevel[3] * 0.1f;
		fCriticalDamage += ProgramDataMNG.getInstance().listRuneLevel[4] * 5f / 10f;
		fPenetrate += ProgramDataMNG.getInstance().listRuneLevel[5] * 0.1f;
		fVampiric += ProgramDataMNG.getInstance().listRuneLevel[6] * 0.5f;
		fSkillCooldown += ProgramDataMNG.getInstance().listRuneLevel[7] * 0.1f;

		fHpMax *= 1 + ProgramDataMNG.getInstance().listRuneLevel[8] * 1f / 100f;
		fMpMax *= 1 + ProgramDataMNG.getInstance().listRuneLevel[9] * 5f / 1000f;
		fHpRegen *= 1 + ProgramDataMNG.getInstance().listRuneLevel[10] * 1f / 100f;
		fMpRegen *= 1 + ProgramDataMNG.getInstance().listRuneLevel[11] * 5f / 1000f;

		// Caps run after the rune bonuses, so runes cannot push a stat past them.
		setStatLimit();
	}

	private void setStatLimit() {
		if( fDefence > 50f ) {
			fDefence = 50f;
		}

		if( fCriticalRate > 100f ) {
			fCriticalRate = 100f;
		}

		if( fPenetrate > 50f ) {
			fPenetrate = 50f;
		}

		if( fSkillCooldown > 40f ) {
			fSkillCooldown = 40f;
		}
		if( fDeath > 10f ) {
			fDeath = 10f;
		}
		if( fNoDamage > 20f ) {
			fNoDamage = 20f;
		}
			
	

		if( fVampiric > 300f ) {
			fVampiric = 300f;
		}

		if( fAttackSpeed > 5f ) {
			fAttackSpeed = 5f;
		}

		// This runs after the 100 check, so the final critical ceiling is 90.
		if( fCriticalRate > 90f ) {
			fCriticalRate = 90f;
		}

		if( fCriticalDamage > 400f ) {
			fCriticalDamage = 400f;
		}

		if( fBossDamage > 500f ) {
			fBossDamage = 500;
		}

		if( fSlow > 90f ) {
			fSlow = 90f;
		}

		if( fAdditionalFiveSeconds > 400 ) {
			fAdditionalFiveSeconds = 400;
		}

		if( fSplash > 50f ) {
			fSplash = 50f;
		}

		if( fReflect > 30f ) {
			fReflect = 30f;
		}

		if( fCriticalMpRegen > 20 ) {
			fCriticalMpRegen = 20;
		}

		if( fDotDamage > 100 ) {
			fDotDamage = 100;
		}
	}

	public void recovoerVampiric( double fDamage ) {
		recoverHp( fVampiric );
	}

	public void dealDamage( Monster monster ) {
		// Defence is a percentage capped at 50, so at most half a hit is blocked: attack 40 at
		// defence 25 deals 30.
		double fDamage = monster.nAttack * ( 1f - fDefence / 100f );
		GameObject goEffect = GameObject.Instantiate( ResourceMNG.getInstance().prefabEffectChampDamage ) as GameObject;
		goEffect.transform.parent = gameObject.transform;
		goEffect.transform.localPosition = new Vector3( 0, 0, 0 );

		int nValue = Random.Range( 0, 100 );
		// fNoDamage is a percent chance: 20 nullifies rolls 0 to 19. The hit effect still spawns.
		if( nValue < fNoDamage ) {
			fDamage = 0;
			GameObject goNoDamage = GameObject.Instantiate( ResourceMNG.getInstance().prefabNoDamage ) as GameObject;
			Debug.Log( "NoDamage" );
		}

		fHP -= fDamage;

		// bReflect limits reflection to once per monster, which takes fReflect percent of its own
		// max HP: 10 on a 500 HP monster deals 50.
		if( fReflect > 0 && monster != null && monster.bReflect == false ) {
			monster.bReflect = true;
			monster.dealDamage( monster.fHPMax * fReflect / 100, 100f, 0f );
		}

		// Exactly zero HP survives; only negative HP ends the game.
		if( fHP < 0 ) {
			ProgramDataMNG.getInstance().bDeathByHp = true;
			GameMNG.getInstance().gameOver();
		}
	}

	private void recoverHp( float fValue ) {
		fHP += fValue;
		if( fHP > fHpMax) {
			fHP = fHpMax;
		}
	}

	private void recoverMp( float fValue ) {
		fMP += fValue;
		if( fMP > fMpMax ) {
			fMP = fMpMax;
		}
	}

	virtual public void useSkill( int nSkill ) {
		Debug.Log( "skill" + nSkill );
	}

	public Sprite getSkillSprite( int n ) {
		return listSkillSprite[n];
	}

	/// <summary>
	/// The base champion has no usable skills.
	/// </summary>
	virtual public bool isAbleUseSkill( int i ) {
		return false;
	}

	virtual public float getSkillMp( int i ) {
		return mpSkill[i];
	}

	virtual public float getSkillCooltimeOrg( int i ) {
		return cooltimeSkillOrg[i];
	}

	virtual public float getSkillCooltime( int i ) {
		return cooltimeSkill[i];
	}

	/// <summary>
	/// Comma-separated HP, MP and both remaining cooldowns. The invariant culture keeps a dot as
	/// the decimal separator, so no value contains the comma delimiter.
	/// </summary>
	public string strTempSave() {
		string str = string.Empty;

		str += fHP.ToString(CultureInfo.InvariantCulture);
		str += ",";
		str += fMP.ToString(CultureInfo.InvariantCulture);
		str += ",";
		str += cooltimeSkill[0].ToString(CultureInfo.InvariantCulture);
		str += ",";
		str += cooltimeSkill[1].ToString(CultureInfo.InvariantCulture);

		return str;
	}


	/// <summary>
	/// Sets only the remaining times; cooltimeSkillMax is left as is, so button ratios use the
	/// current max.
	/// </summary>
	virtual public void setCooltime( float f0, float f1 ) {
		cooltimeSkill[0] = f0;
		cooltimeSkill[1] = f1;
	}
}
