using UnityEngine;

public class PausePopupViewHelp : MonoBehaviour
{
	public GameObject helpPopup;
	
	public void openPopup()
	{
		GameObject medal = (GameObject)Instantiate(helpPopup);
		// Requires a GameObject named Camera. The popup is registered with the main scene manager
		// if it exists, otherwise with the game manager.
		medal.transform.parent = GameObject.Find("Camera").transform;

		if(MainSceneMNG.getInstance() != null) {
			MainSceneMNG.getInstance().goPnlInfo = medal;
		} 
		else if(GameMNG.getInstance() != null) {
			GameMNG.getInstance().pnlMNG.goPnlHelp = medal;
		}
	}
}
