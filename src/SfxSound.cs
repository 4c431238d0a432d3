/*
 * Each time the object is enabled, plays its AudioSource if the global sound setting is on.
 */
using UnityEngine;

public class SfxSound : MonoBehaviour
{
    void OnEnable()
    {
		if (ProgramDataMNG.getInstance().soundOnOff)
        {
            AudioSource audio = GetComponent<AudioSource>();
            audio.Play();
        }
    }

}
