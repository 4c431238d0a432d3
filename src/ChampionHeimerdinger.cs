/*
 * Runs two skills and the turrets that the second one spawns. Skill 0 picks a random target,
 * charges MP and cooldown, and sets a flag; updateSkillCool turns that flag, through updateSkill,
 * into five missiles, one every 0.2 scaled seconds, aimed at the last known position if the target
 * is gone. Skill 1 charges MP and cooldown, kills any existing turrets and spawns four new
 * SkillDingerTurret objects at fixed positions. Each turret copies the champion's attack and fires
 * at the nearest monster within fRange about three times per scaled second. After 10 seconds it
 * plays a death animation and destroys itself once that clip's length has run down.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChampionHeimerdinger : Champion
{	
	private bool 			bSkillMissile;
	/// <summary>
	/// Percent of nAttack carried by each missile: at 60 with nAttack 50, each missile gets 30.
	/// </summary>
	public float			fSkill1Rate = 60f;
	private float 			fUpdateSkillMissile;
	private int				nMissile;
	private Monster 		monsterTarget;
	private Vector3 		vecMonsterPosition;

	private List<SkillDingerTurret> listTurret = new List<SkillDingerTurret> (); 

	public override void init ()
	{						
		base.init();						

		// Slots 1 and 2 of each key list receive the skill's MP cost and base cooldown as strings.
		listSkillStrKey1[1] = mpSkill[0].ToString();
		listSkillStrKey1[2] = cooltimeSkillOrg[0].ToString();

		listSkillStrKey2[1] = mpSkill[1].ToString();
		listSkillStrKey2[2] = cooltimeSkillOrg[1].ToString();

	}

	public override void useSkill (int nSkill)
	{				

		if(nSkill == 0)
		{
			// A refused cast spends nothing; it only plays the disable clip, with fUpdate set to 3
			// on the sound object.
			if(mpSkill[0] > fMP || cooltimeSkill[0]>0)
			{
				if(ProgramDataMNG.getInstance().soundOnOff)
				{
					GameObject go = (GameObject)Instantiate(ResourceMNG.getInstance().prefabAudioSourceHit);
					go.GetComponent<AudioSourceDestoryer>().fUpdate = 3;
					AudioSource source = go.GetComponent<AudioSource>(); 
					source.clip = DataMNG.getInstance().mClipDisable;
					source.Play();		
				}
				return;
			}
			// The target is chosen before MP is charged, so a cast with no monster available costs
			// nothing.
			setRandomTarget(ref monsterTarget);		

			if(monsterTarget == null)
			{
				return;
			}
			// Stored so that missiles fired after the target is lost still have a goal.
			vecMonsterPosition = monsterTarget.transform.position;
			
			fMP -= mpSkill[0];
			// Cooldown shrinks by fSkillCooldown percent: a base of 10 with fSkillCooldown 20
			// gives 10 * 80 / 100 = 8 seconds.
			cooltimeSkillMax[0] = cooltimeSkillOrg[0] * (100 - fSkillCooldown) / 100;
			cooltimeSkill[0] = cooltimeSkillMax[0];

			// The flag starts the missile burst, which updateSkill runs over later frames.
			bSkillMissile = true;
		
		}else if(nSkill == 1)
		{
			if(mpSkill[1] > fMP || cooltimeSkill[1]>0)
			{
				if(ProgramDataMNG.getInstance().soundOnOff)
				{
					GameObject go = (GameObject)Instantiate(ResourceMNG.getInstance().prefabAudioSourceHit);
					go.GetComponent<AudioSourceDestoryer>().fUpdate = 3;
					AudioSource source = go.GetComponent<AudioSource>(); 
					source.clip = DataMNG.getInstance().mClipDisable;
					source.Play();		
				}
				return;
			}
			
			fMP -= mpSkill[1];
			cooltimeSkillMax[1] = cooltimeSkillOrg[1] * (100 - fSkillCooldown) / 100;
			cooltimeSkill[1] = cooltimeSkillMax[1];

			makeTurret();
		}
	}
	
	protected override void updateSkillCool ()
	{
		// Calling updateSkill here ties the missile burst to the same per-frame tick as the
		// cooldowns.
		base.updateSkillCool();
		updateSkill();
	}

	private void updateSkill()
	{		
		if(bSkillMissile)
		{
			if(monsterTarget != null)
			{
				// Tracking the position each frame keeps vecMonsterPosition current for missiles
				// fired after the target becomes null.
				vecMonsterPosition = monsterTarget.transform.position;
			}

			fUpdateSkillMissile += GameMNG.fPlaySpeed * Time.deltaTime;
			// Subtracting 0.2 instead of zeroing keeps leftover time, so the average rate stays
			// one missile per 0.2 scaled seconds, with at most one per frame.
			if(fUpdateSkillMissile > 0.2f)
			{
				makeMissile();
				fUpdateSkillMissile -= 0.2f;
				nMissile++; 
			}			

			// After the fifth missile, the counter, the timer and the flag all reset, so the next
			// cast starts a fresh burst of five.
			if(nMissile >= 5)
			{
				fUpdateSkillMissile = 0;
				nMissile = 0;
				bSkillMissile = false;
 			}
		}		
	}

	private void makeMissile()
	{		
		GameObject go = (GameObject)Instantiate(ChampionMNG.getInstance().goHeimerdingerMissile);
		go.transform.position = gameObject.transform.position;
		
		go.GetComponent<Bullet>().init(monsterTarget, nAttack * fSkill1Rate / 100, 0, 0, 100, 0);  
		go.GetComponent<Bullet>().mChampion = this;
		go.GetComponent<Bullet>().fMoveDistance = 0.15f;
		// With no live target, the missile gets the stored position as vecGoal, and setRotation is
		// called after vecGoal is set.
		if(monsterTarget == null)
		{
			go.GetComponent<Bullet>().vecGoal = vecMonsterPosition;
			go.GetComponent<Bullet>().setRotation();
		}


	}

	private void makeTurret()
	{
		// Old turrets are killed before the list is replaced, so only the newest cast's four keep
		// attacking; null entries are skipped because destroyed objects compare equal to null.
		for(int i = 0; i < listTurret.Count; i++)
		{
			if(listTurret[i] != null)
			{
				listTurret[i].killTurret();				
			}
		}
		listTurret = new List<SkillDingerTurret>();
	
		// The index i selects one of four fixed positions in SkillDingerTurret.init.
		for(int i = 0; i < 4; i++)
		{
			GameObject go = (GameObject)Instantiate(ChampionMNG.getInstance().goHeimerdingerturret);
			go.GetComponent<SkillDingerTurret>().init(this, i);
			listTurret.Add(go.GetComponent<SkillDingerTurret>());
		}
	}

	public override bool isAbleUseSkill (int i)
	{		
		// Only MP is checked here; the cooldown check happens in useSkill.
		if(fMP < mpSkill[i])
		{
			return false;
		}
		return true;
	}

	public override float getSkillMp (int i)
	{
		return mpSkill[i];
	}

	public override float getSkillCooltimeOrg (int i)
	{
		return cooltimeSkillOrg[i];
	}

	public override float getSkillCooltime (int i)
	{
		return cooltimeSkill[i];
	}
}

/// <summary>
/// A timed turret. While it is alive, fDuration counts up to 10 scaled seconds; once killed,
/// fDuration becomes a countdown of the death clip's length, after which the object is destroyed.
/// </summary>
public class SkillDingerTurret : Champion
{
	public float 			fDuration;
	public float 			fRange = 2;
	private bool 			bDead;
	private ChampionHeimerdinger 	mChamp;
	private float 			fUpdateAttack;


	protected override void Update ()
	{
		if(!bDead)
		{
			fDuration += Time.deltaTime * GameMNG.fPlaySpeed;
			if(fDuration > 10f)
			{
				killTurret();
			}
		}else
		{
			fDuration-= Time.deltaTime * GameMNG.fPlaySpeed;
			if(fDuration < 0f)
			{				
				Destroy(gameObject);
			}
			// Returning here keeps a dead turret from attacking during its death animation.
			return;
		}
		updateAttack();
	}	

	public void killTurret()
	{
		bDead = true;

		gameObject.GetComponent<Animator>().Play("Heimerdinger_Turret_Dead");
		// fDuration changes role here: it now holds the length of layer 0's current state, which
		// Update counts down.
		fDuration = gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;					
	}

	public void init(ChampionHeimerdinger champ, int i)
	{
		mChamp = champ;
		// The turret copies the champion's attack at spawn, so later changes to the champion's
		// nAttack don't reach existing turrets.
		nAttack = mChamp.nAttack;

		// Any i other than 0 to 3 leaves the prefab's own position unchanged.
		if(i == 0)
		{
			gameObject.transform.position = new Vector3(-1.7f,1.45f, 0f);
			
		}else if(i == 1)
		{
			gameObject.transform.position = new Vector3(1.3f, 1.45f, 0f);
		}else 
			if(i == 2)
		{
			gameObject.transform.position = new Vector3(1.3f, 2.4f, 0f);
		}else if(i == 3)
		{
			gameObject.transform.position = new Vector3(-1.7f, 2.4f, 0f);
		}


	}

	public override void updateAttack()
	{
		// The timer gains 3 per scaled second and each shot costs 1.0, giving about three shots
		// per second; after a long frame, the loop can fire several shots at once.
		fUpdateAttack += Time.deltaTime * 3f*  GameMNG.fPlaySpeed;
		
		while(true)
		{
			if(fUpdateAttack > 1.0f)
			{
				setTarget(ref monsterTargetNormal);
				// With no target, makeBullet sets the timer to exactly 1.0, which fails the > 1.0
				// test and ends the loop, so the turret fires as soon as time is added on a later
				// frame.
				makeBullet(monsterTargetNormal, ref fUpdateAttack,1.0f, Bullet.Type.AdditionalDamage);
				
			}else
			{
				break;
			}
		}
	}	
	
	private void setTarget(ref Monster monster)
	{
		if(monsterTargetNormal != null)
		{
			// A held target that is beyond fRange is dropped; one still in range is kept even if
			// another monster is closer.
			if(Vector2.Distance(gameObject.transform.position, monsterTargetNormal.getPosition()) > fRange)
			{
				monsterTargetNormal = null;	
			}
		}

		if(monsterTargetNormal != null)
		{
			return;
		}

		// Because the minimum starts at fRange, only monsters strictly closer than fRange can be
		// picked; an empty list leaves the target null.
		float fMinDis = fRange;
		
		for(int i = 0; i < GameMNG.getInstance().listMonster.Count; i++)
		{					
			float f = Vector2.Distance(gameObject.transform.position, GameMNG.getInstance().listMonster[i].getPosition());
		
			
			if(fMinDis > f)
			{
				fMinDis = f;
				monster = GameMNG.getInstance().listMonster[i];
			}
		}
	}
	
	private void makeBullet(Monster monster, ref float fU, float max, Bullet.Type type)
	{
		if(monster == null)
		{			
			fU = max;
			return;
		}
		
		GameObject go = (GameObject)Instantiate(goBulletNormal);
		go.transform.position = gameObject.transform.position;
		
		go.GetComponent<Bullet>().init(this, monster, Bullet.Type.AdditionalDamage);
		
		// The turret itself, not the bullet, turns to face the monster. Atan2 measures the angle
		// from +x and the +90 offsets it, so a monster straight above gives 90 + 90 = 180 degrees.
		Vector3 dir = monster.transform.position - gameObject.transform.position;
		float rot = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 90;		
		transform.rotation = Quaternion.Euler(0, 0, rot);
		// Only a shot consumes timer, taking max (1.0) from fU.
		fU -= max;

	}

}
