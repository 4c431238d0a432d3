/*
 * Scene-wide holder of prefabs and prefab lists assigned in the Inspector, reached through
 * getInstance.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourceMNG : MonoBehaviour {

	static ResourceMNG instance = null;

	public GameObject goMinion;
	public GameObject goBullet;
	public GameObject prefabItemMenu;
	public GameObject prefabCombineBtn;
	public List<GameObject> listItemTierOne = new List<GameObject> ();
	public List<GameObject> listItem = new List<GameObject>();
	public List<GameObject> listPrefabMinion;
	public List<GameObject> listPrefabMinionDead;
	public GameObject prefabEffectDamage;
	public GameObject prefabEffectCritical;
	public GameObject prefabEffectSplash;
	public GameObject prefabMonsterBullet;
	public GameObject prefabEffectChampDamage;
	public GameObject prefabRpBox;
	public GameObject prefabNoDamage;
	public GameObject prefabInstantDeath;
	public GameObject prefabGoldDouble;
	public GameObject prefabAudioSourceHit;

	/// <summary>
	/// Looks up an active ResourceMNG with FindObjectOfType on first use and caches it. It returns
	/// null when the scene has none, and a null result means the next call searches again.
	/// </summary>
	public static ResourceMNG getInstance()
	{
		if (instance == null)
		{
			instance = FindObjectOfType<ResourceMNG>();
		}
		
		return instance;
	}

}
