/*
 * Each spin-attack hit deals 80% of the champion's attack, calls setSlow(50, 5) and shows the
 * basic effect.
 */
using UnityEngine;

public class SkillKogmaw1 : SkillSpinAttack {
	protected override void functionHit (Monster monster)
	{		
		monster.dealDamage(mChampion.nAttack * 0.8f, mChampion.fPenetrate, 0);
		monster.setSlow(50 , 5);
		monster.makeBasicEffect();		
	}
}
