/*
 * A one-shot trap. Each frame until it is triggered, it checks every monster, and the first one
 * within 0.5 units sets it off. The blast slows and damages all monsters within 1 unit, using
 * twice the current champion's attack, and plays the burst animation.
 */
using UnityEngine;

public class MushroomTeemo : MonoBehaviour {

	private bool bBomb; 
	
	void Update () {	
		// bBomb keeps the trap from firing twice while the burst animation plays.
		if(bBomb)
		{
			return;
		}
		for(int i = 0; i < GameMNG.getInstance().listMonster.Count; i++)
		{
			if(Vector3.Distance(GameMNG.getInstance().listMonster[i].transform.position, gameObject.transform.position) < 0.5f)
			{
				bBomb = true;
				dealDamage();
				this.GetComponent<Animator>().SetTrigger("mushroomBurst");
				break;
			}
		}
	}
	
	private void dealDamage()
	{
		for(int i = 0; i < GameMNG.getInstance().listMonster.Count; i++)
		{
			// The 1-unit blast radius is wider than the 0.5 trigger, so nearby monsters that
			// didn't trip the trap are hit too.
			if(Vector3.Distance(GameMNG.getInstance().listMonster[i].transform.position, gameObject.transform.position) < 1f)
			{
				GameMNG.getInstance().listMonster[i].setSlow(50, 3);
				GameMNG.getInstance().listMonster[i].dealDamage(GameMNG.getInstance().mChampion.nAttack * 2, GameMNG.getInstance().mChampion.fPenetrate, 0);				
			}
		}
	}
}
