/*
 * Shows exactly one of four promotion objects at random each time it is enabled or ShowAds is
 * called. ShowAds hides all four, then picks Random.Range(0, 4), whose integer upper bound is
 * exclusive, so it yields 0 to 3, one per case.
 */
using UnityEngine;

public class NativeAdMNG : MonoBehaviour {

	public GameObject StellarFox;
	public GameObject ColorDash;
	public GameObject Ezreal;
	public GameObject Grab;

	private int RandomAds;

	void OnEnable()
	{
		StellarFox.SetActive(false);
		ColorDash.SetActive(false);
		Ezreal.SetActive(false);
		Grab.SetActive(false);
		ShowAds();
	}

	public void ShowAds()
	{
		InActiveAllAds();
		RandomAds = Random.Range (0, 4);
		switch(RandomAds) {
			case(0) :
			StellarFox.SetActive(true);
			break;
			case(1) :
			ColorDash.SetActive(true);
			break;
			case(2) :
			Ezreal.SetActive(true);
			break;
			case(3) :
			Grab.SetActive(true);
			break;
		}
	}

	public void InActiveAllAds()
	{
		StellarFox.SetActive(false);
		ColorDash.SetActive(false);
		Ezreal.SetActive(false);
		Grab.SetActive(false);
	}
}
