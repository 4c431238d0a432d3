/*
 * Toggles the shared sound flag in ProgramDataMNG and shows the matching on or off label and
 * sprite pair.
 */
using UnityEngine;

public class SoundOnOffBtn : MonoBehaviour
{
	public UILabel labelOn;
	public UILabel labelOff;
	public UISprite spriteOn;
	public UISprite spriteOff;
	
	/// <summary>
	/// Syncs the visuals to the stored flag when the button starts, so it reflects a value set
	/// earlier.
	/// </summary>
	void Start ()
	{	
		if (ProgramDataMNG.getInstance().soundOnOff == true)
		{
			labelOn.gameObject.SetActive(true);
			labelOff.gameObject.SetActive(false);
			
			spriteOn.gameObject.SetActive(true);
			spriteOff.gameObject.SetActive(false);
		}
		else 
		{	
			labelOn.gameObject.SetActive(false);
			labelOff.gameObject.SetActive(true);
			
			spriteOn.gameObject.SetActive(false);
			spriteOff.gameObject.SetActive(true);
		}
	}
	
	public void SoundSetting()
	{
		 // Flips the flag first and then redraws from the new value, so the visuals always match
		 // what was just stored.
		 ProgramDataMNG.getInstance().soundOnOff = !ProgramDataMNG.getInstance().soundOnOff;
			
		 if (ProgramDataMNG.getInstance().soundOnOff == true)
		 {
			labelOn.gameObject.SetActive(true);
			labelOff.gameObject.SetActive(false);
			
			spriteOn.gameObject.SetActive(true);
			spriteOff.gameObject.SetActive(false);
		 }
		 else 
		 {
			labelOn.gameObject.SetActive(false);
			labelOff.gameObject.SetActive(true);
			
			spriteOn.gameObject.SetActive(false);
			spriteOff.gameObject.SetActive(true);
		 }
	}
}
