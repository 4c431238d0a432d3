using UnityEngine;

/// <summary>
/// Destroys its object after fUpdate seconds of unscaled-by-play-speed time.
/// </summary>
public class AudioSourceDestoryer : MonoBehaviour {

	public float fUpdate = 2.0f;
	
	// Update is called once per frame
	void Update () {

		fUpdate -= Time.deltaTime;

		if(fUpdate < 0.0f)
			Destroy(gameObject);
	}
}
