/*
 * On click, plays a sound when sound is enabled and then saves program data. Buttons with bParent
 * set always play the normal button sound. Other buttons check their UISprite alpha: at or below
 * 150/255 (about 0.59) they play the disabled sound, and above it the normal one.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour {

	public bool bParent = false;

    void OnClick()
    {
		if (bParent) {
			if (ProgramDataMNG.getInstance().soundOnOff) {
				SoundMNG.getInstance().sfxAudio.PlayOneShot (SoundMNG.getInstance().buttonSound, 1.0f);
			}
			ProgramDataMNG.getInstance().saveData ();
		}
		else {
			if(ProgramDataMNG.getInstance().soundOnOff)
			{
				if(this.gameObject.GetComponent<UISprite>().color.a <= (150/255.0f)) {
					SoundMNG.getInstance().sfxAudio.PlayOneShot(SoundMNG.getInstance().disabledSound, 1.0f);
				} else {
					SoundMNG.getInstance().sfxAudio.PlayOneShot(SoundMNG.getInstance().buttonSound, 1.0f);
				}
			}
			ProgramDataMNG.getInstance().saveData();
		}
    }
}
