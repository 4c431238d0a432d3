/*
 * A dart projectile that, on its first hit, damages its target, calls setDot with fDot and half
 * the attack when fDot is positive, plays the champion's first hit-skill clip if sound is on, and
 * hides every listRender object. After that, updateSkill destroys the dart once its own
 * AudioSource has stopped playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletDart : Bullet {

	public float fDot;	
	private bool bHit;
	public List<GameObject>	listRender;

	protected override void dealDamage ()
	{		
		// bHit turns later calls into no-ops, so damage and sound happen once per dart.
		if(bHit)
		{
			return;
		}
		if(monsterTarget != null)
		{
			monsterTarget.dealDamage(nAttack, fPenetrate, 0);
			if(fDot > 0)
			{
				// Example: nAttack 100 gives 50 as the second argument.
				monsterTarget.setDot(fDot, nAttack / 2f); 
			}
		}

		if(monsterTarget != null)
		{
			monsterTarget.makeBasicEffect();
		}

		if(ProgramDataMNG.getInstance().soundOnOff)
		{
			GameObject go = (GameObject)Instantiate(ResourceMNG.getInstance().prefabAudioSourceHit);					
			AudioSource source = go.GetComponent<AudioSource>(); 
			source.clip = mChampion.mSoundHitSkill[0];
			source.Play();
		}

		for(int i = 0; i < listRender.Count; i++)
		{
			listRender[i].SetActive(false);
		}

		Debug.Log(this.gameObject.transform.position);
		if(monsterTarget != null)
		{
			Debug.Log(monsterTarget.transform.position);
		}

		bHit = true; 
	}

	protected override void updateSkill ()
	{
		if(bHit && !gameObject.GetComponent<AudioSource>().isPlaying)
		{
			GameObject.Destroy(this.gameObject);
		}
	}
}
