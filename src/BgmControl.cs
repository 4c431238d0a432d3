/*
 * Each frame, copies the global sound setting onto this object's AudioSource, muting it when sound
 * is off and unmuting it when sound is on.
 */
using UnityEngine;

public class BgmControl : MonoBehaviour
{

    void Update()
    {

        if (ProgramDataMNG.getInstance().soundOnOff == true)
        {
            this.gameObject.GetComponent<AudioSource>().mute = false;
        }
        else if (ProgramDataMNG.getInstance().soundOnOff == false)
        {
            this.gameObject.GetComponent<AudioSource>().mute = true;
        }

    }
}
