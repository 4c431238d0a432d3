using UnityEngine;

public class EffectDamage : MonoBehaviour {
    public ParticleSystem particle;
	
	// Update is called once per frame
	void Update () {
        Debug.Log(particle.isPlaying);
        // Hides the effect once the particles have died out rather than destroying it, so the
        // object can be reused.
        if (!particle.IsAlive())
        {
            Debug.Log("a");
            this.gameObject.SetActive(false);   
        }
	}
}
