/*
 * Speed toggle tied to a countdown in ProgramDataMNG.timeSpan. Update shows the speed, ticks the
 * countdown while fPlaySpeed is above 0, forces the speed back to 1 once time runs out and shows
 * the time left as m:ss. A click changes the speed while time remains; otherwise it opens the
 * speed panel and pauses.
 */
using UnityEngine;

public class BtnSpeed : MonoBehaviour {
	public UILabel label;
	public int nSpeed;
	public UILabel labelTimeLeft;

	public void click()
	{
		// Clicks are ignored while fPlaySpeed is 0.
		if (GameMNG.fPlaySpeed == 0)
			return;

		if(ProgramDataMNG.getInstance().timeSpan.TotalSeconds <= 0)
		{
			Debug.Log("Time To watch");
			
			GameMNG.getInstance().pnlMNG.opnePnl(GameMNG.getInstance().pnlMNG.goPnlSpeed);
			
			GameMNG.getInstance().pause(true);
		}
		else
		{
			GameMNG.changePlaySpeed ();
		}
		

	}
	
	void Update()
	{
		label.text = "x" + GameMNG.fPlaySpeed; 

		if(ProgramDataMNG.getInstance().timeSpan.TotalSeconds > 0 && GameMNG.fPlaySpeed >  0)
		{
			ProgramDataMNG.getInstance().timeSpan -= System.TimeSpan.FromSeconds(Time.deltaTime);
		}
		
		
		if(ProgramDataMNG.getInstance().timeSpan.TotalSeconds <= 0 )
		{
			if(GameMNG.fPlaySpeed > 1)
			{
				GameMNG.fPlaySpeed = 1;
			}
		}
		
		if(ProgramDataMNG.getInstance().timeSpan.TotalSeconds <= 0)
		{
			labelTimeLeft.gameObject.SetActive(false);
		}
		else{
			labelTimeLeft.gameObject.SetActive(true);
			labelTimeLeft.text = string.Empty;
			labelTimeLeft.text += ProgramDataMNG.getInstance().timeSpan.Minutes.ToString();
			labelTimeLeft.text += ":";
			// Seconds are padded to two digits, so 65 seconds shows as 1:05. Only the Minutes
			// component is shown, so whole hours are dropped.
			labelTimeLeft.text += ProgramDataMNG.getInstance().timeSpan.Seconds.ToString("00");
		}

	}
}
