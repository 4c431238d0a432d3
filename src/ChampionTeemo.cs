/*
 * Runs two skills and ticks their cooldowns. Skill 0 picks a random monster, charges MP and
 * cooldown, and fires a dart whose damage is fDartDamage percent of nAttack and whose fDot comes
 * from fDartDot. Skill 1 charges MP and cooldown and places four mushrooms at fixed positions, and
 * these trigger on their own when a monster comes near. updateSkillCool counts both cooldowns down
 * by scaled time and sends each skill button its remaining ratio and time.
 */
using UnityEngine;


public class ChampionTeemo : Champion
{
	/// <summary>
	/// A percent of nAttack: 120 with nAttack 50 gives 60 damage per dart.
	/// </summary>
	public float fDartDamage = 120;
	public float fDartDot = 10;

	public override void init ()
	{						
		base.init();						

		listSkillStrKey1[1] = mpSkill[0].ToString();
		listSkillStrKey1[2] = cooltimeSkillOrg[0].ToString();

		listSkillStrKey2[1] = mpSkill[1].ToString();
		listSkillStrKey2[2] = cooltimeSkillOrg[1].ToString();
	}


	public override void useSkill (int nSkill)
	{
		if(nSkill == 0)
		{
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
			
			Monster monster = null;
			// With no target, the method returns before any MP or cooldown is spent.
			setRandomTarget(ref monster);
			
			if(monster == null)
			{
				return;
			}

			fMP -= mpSkill[0];
			cooltimeSkillMax[0] = cooltimeSkillOrg[0] * (100 - fSkillCooldown) / 100;
			cooltimeSkill[0] = cooltimeSkillMax[0];

			GameObject goDart = (GameObject)Instantiate(ChampionMNG.getInstance().goTeemoDart);
			
			goDart.transform.position = gameObject.transform.position;		

			goDart.GetComponent<Bullet>().init(monster, nAttack * fDartDamage / 100 , 0, 0, 100, 0);			
			goDart.GetComponent<Bullet>().mChampion = this;
			// fDot is set after init, so BulletDart.dealDamage reads this value when the dart
			// hits.
			goDart.GetComponent<BulletDart>().fDot = fDartDot;
		}else if(nSkill == 1)
		{
			if(mpSkill[1] > fMP || cooltimeSkill[1]>0)
			{
				if(ProgramDataMNG.getInstance().soundOnOff)
				{
					GameObject goSound = (GameObject)Instantiate(ResourceMNG.getInstance().prefabAudioSourceHit);
					goSound.GetComponent<AudioSourceDestoryer>().fUpdate = 3;
					AudioSource source = goSound.GetComponent<AudioSource>(); 
					source.clip = DataMNG.getInstance().mClipDisable;
					source.Play();		
				}
				return;

			}
			
			fMP -= mpSkill[1];
			cooltimeSkillMax[1] = cooltimeSkillOrg[1] * (100 - fSkillCooldown) / 100;
			cooltimeSkill[1] = cooltimeSkillMax[1];

			GameObject go = (GameObject)Instantiate(ChampionMNG.getInstance().goMushroom);
			// Each cast places four mushrooms at fixed positions; nothing here removes mushrooms
			// from earlier casts.
			go.transform.position = new Vector3(-0.2f, 0.75f, 0);
			
			go = (GameObject)Instantiate(ChampionMNG.getInstance().goMushroom);
			go.transform.position = new Vector3(-0.2f, 3.06f, 0);
			
			go = (GameObject)Instantiate(ChampionMNG.getInstance().goMushroom);
			go.transform.position = new Vector3(-2.4f, 2, 0);
			
			go = (GameObject)Instantiate(ChampionMNG.getInstance().goMushroom);
			go.transform.position = new Vector3(1.95f, 2, 0);
			
		}
	}
	
	/// <summary>
	/// With no monster, fU is set to max and nothing is spawned. Otherwise a bullet is spawned at
	/// the champion, the champion turns to face the monster, and max is taken from fU.
	/// </summary>
	private void makeBullet(Monster monster, ref float fU, float max, Bullet.Type type)
	{
		if(monster == null)
		{			
			fU = max;
			return;
		}
		
		GameObject go = (GameObject)Instantiate(ResourceMNG.getInstance().goBullet);
		go.transform.position = gameObject.transform.position;
		
		go.GetComponent<Bullet>().init(this, monster, type);
		
		Vector3 dir = monster.transform.position - gameObject.transform.position;
		float rot = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 90;		
		transform.rotation = Quaternion.Euler(0, 0, rot);
		fU -= max;	
	}

	protected override void updateSkillCool ()
	{
		// Cooldowns keep falling below zero; useSkill treats any value of zero or less as ready.
		cooltimeSkill[0] -= Time.deltaTime * 1f * GameMNG.fPlaySpeed;
		cooltimeSkill[1] -= Time.deltaTime * 1f * GameMNG.fPlaySpeed;
		// The ratio is remaining time over the max: 4 seconds left of 8 gives 0.5.
		ChampionMNG.getInstance().listBtnSkill[0].setCooltime(cooltimeSkill[0] / cooltimeSkillMax[0], cooltimeSkill[0]);
		ChampionMNG.getInstance().listBtnSkill[1].setCooltime(cooltimeSkill[1] / cooltimeSkillMax[1], cooltimeSkill[1]);
	}

	public override bool isAbleUseSkill (int i)
	{		
		// Only MP is tested; cooldown is checked in useSkill.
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
