/*
 * Scene-wide holder for the skill buttons and skill prefabs. The first getInstance call searches
 * the scene with FindObjectOfType and caches the result for later calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChampionMNG : MonoBehaviour {
	static private ChampionMNG instance = null;

	public List< BtnSkill > listBtnSkill;

	public GameObject goTeemoDart;

	public GameObject goMushroom;

	public GameObject goEzrealSkillBullet;
	public GameObject goEzrealSkillUlt;

	public GameObject goHeimerdingerMissile;
	public GameObject goHeimerdingerturret;

	public GameObject prefabKogmawSkill1;
	public GameObject prefabKogmawSkill2;

	public static ChampionMNG getInstance() {
		if( instance == null ) {
			instance = GameObject.FindObjectOfType< ChampionMNG >();
		}
		return instance;
	}
}
