/*
 * A delayed strike that stays on its target. Each frame it moves to monsterTarget, and after 0.83
 * scaled seconds it hits once. The hit plays a sound if sound is on, damages every monster within
 * 0.7 units by the champion's attack, and then damages monsterTarget again.
 */
using UnityEngine;

public class SkillKogmaw2 : MonoBehaviour {
		
	public Monster 		monsterTarget;
	private float 		fUpdate;
	private bool 		bHit;
	
	void Update () {
		if(monsterTarget != null)
		{
			transform.position = monsterTarget.transform.position;		
		}
		
		if(!bHit)
		{
			fUpdate += Time.deltaTime * GameMNG.fPlaySpeed;	
			if(fUpdate > 0.83f)
			{
				hit();				
			}
		}
	}
	
	private void hit()
	{
		// Setting bHit first stops Update from calling hit again; the object itself is not
		// destroyed here.
		bHit = true;

		if(ProgramDataMNG.getInstance().soundOnOff)
		{
			GameObject go = (GameObject)Instantiate(ResourceMNG.getInstance().prefabAudioSourceHit);
			go.GetComponent<AudioSourceDestoryer>().fUpdate = 3;
			AudioSource source = go.GetComponent<AudioSource>(); 
			source.clip = GameMNG.getInstance().mChampion.mSoundHitSkill[0];
			source.Play();
		}		
		
		
		for(int i = 0; i < GameMNG.getInstance().listMonster.Count; i++)
		{
			if(Vector3.Distance(GameMNG.getInstance().listMonster[i].transform.position, transform.position) < 0.7f)
			{
				GameMNG.getInstance().listMonster[i].dealDamage(GameMNG.getInstance().mChampion.nAttack, GameMNG.getInstance().mChampion.fPenetrate, 0);							
			}
		}

		// The target sits at distance zero from this object, so it takes damage in the loop and
		// again here.
		if(monsterTarget != null)
		{
			monsterTarget.dealDamage(GameMNG.getInstance().mChampion.nAttack, GameMNG.getInstance().mChampion.fPenetrate, 0);
		}
	}	

}
