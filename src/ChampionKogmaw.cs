/*
 * Runs two skills, each refused with a disable sound when MP is short or the cooldown is still
 * running. Skill 0 charges MP and cooldown, then spawns a spin-attack prefab tied to this
 * champion. Skill 1 needs a random target first; it then charges MP and cooldown and spawns a
 * SkillKogmaw2 on that monster, which follows it and strikes after a delay.
 */
using UnityEngine;


public class ChampionKogmaw : Champion
{	

	public override void init ()
	{						
		base.init();						

		listSkillStrKey1[1] = mpSkill[0].ToString();
		listSkillStrKey1[2] = cooltimeSkillOrg[0].ToString();

		listSkillStrKey2[1] = mpSkill[1].ToString();
		listSkillStrKey2[2] = cooltimeSkillOrg[1].ToString();
	}

	public override bool isAbleUseSkill (int i)
	{		
		// Only MP is tested; refusal during cooldown happens in useSkill.
		if(fMP < mpSkill[i])
		{
			return false;
		}
		return true;
	}


	public override void useSkill (int nSkill)
	{
		if(nSkill == 0)
		{
			if(mpSkill[0] > fMP || cooltimeSkill[0]>0)
			{
				if(ProgramDataMNG.getInstance().soundOnOff)
				{
					makeDisableSound();
				}
				return;
			}	
			
			fMP -= mpSkill[0];
			// Cooldown shrinks by fSkillCooldown percent: a base of 12 with fSkillCooldown 25
			// gives 12 * 75 / 100 = 9.
			cooltimeSkillMax[0] = cooltimeSkillOrg[0] * (100 - fSkillCooldown) / 100;
			cooltimeSkill[0] = cooltimeSkillMax[0];

			GameObject go = (GameObject)Instantiate(ChampionMNG.getInstance().prefabKogmawSkill1);	
			go.GetComponentInChildren<SkillSpinAttack>().mChampion = this;
		}else if(nSkill == 1)
		{
			if(mpSkill[1] > fMP || cooltimeSkill[1]>0)
			{
				if(ProgramDataMNG.getInstance().soundOnOff)
				{
					makeDisableSound();
				}
				return;

			}

			Monster monster = null;
			// The target is picked before charging, so a cast with no monster costs nothing.
			setRandomTarget(ref monster);
			if(monster == null)
			{
				return;
			}


			fMP -= mpSkill[1];
			cooltimeSkillMax[1] = cooltimeSkillOrg[1] * (100 - fSkillCooldown) / 100;
			cooltimeSkill[1] = cooltimeSkillMax[1];

			GameObject go = (GameObject)Instantiate(ChampionMNG.getInstance().prefabKogmawSkill2);		
			go.GetComponent<SkillKogmaw2>().monsterTarget = monster;	
			go.transform.position = monster.transform.position;
		}
	}

	private void makeDisableSound()
	{
		GameObject go = (GameObject)Instantiate(ResourceMNG.getInstance().prefabAudioSourceHit);		
		// fUpdate is set to 3 on the AudioSourceDestoryer of the spawned sound object.
		go.GetComponent<AudioSourceDestoryer>().fUpdate = 3;
		AudioSource source = go.GetComponent<AudioSource>(); 
		source.clip = DataMNG.getInstance().mClipDisable;
		source.Play();		
	}

}
