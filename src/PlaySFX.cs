/*
 * Plays this object's AudioSource when called, but only if the global sound setting is on.
 */
using UnityEngine;

public class PlaySFX : MonoBehaviour {
    public void Play()    {        
		if (ProgramDataMNG.getInstance().soundOnOff)
        {
            AudioSource audio = GetComponent<AudioSource>();
            audio.Play();
        }
    }
}
