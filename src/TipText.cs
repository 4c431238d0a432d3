/*
 * Shows one random object tagged tip and hides the others.
 */
using UnityEngine;

public class TipText : MonoBehaviour 
{
	public GameObject[] Tips;
	
	void Start()
	{
		setTipObj ();
	}
	
	public void setTipObj()
	{
		Tips = GameObject.FindGameObjectsWithTag("tip");
		for (int i = 0; i < Tips.Length; i++)
		{
			Tips[i].SetActive(false);
		}
		// The integer overload excludes the upper bound, so the index is valid whenever at least
		// one tip exists.
		var randomTip = Random.Range(0, Tips.Length);
		Tips[randomTip].SetActive(true);
	}
	
	public void btnRandomTips()
	{
		for (int i = 0; i < Tips.Length; i++)
		{
			Tips[i].SetActive(false);
		}
		var randomTip = Random.Range(0, Tips.Length);
		Tips[randomTip].SetActive(true);
	}
}
