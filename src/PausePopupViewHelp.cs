/*
 * Instantiates the help popup prefab and parents it under the object named Camera. It then
 * registers the popup with MainSceneMNG as goPnlInfo if that manager exists, and otherwise with
 * GameMNG's panel manager as goPnlHelp.
 */
using UnityEngine;

public class PausePopupViewHelp : MonoBehaviour
{
	public GameObject helpPopup;
	
	public void openPopup()
	{
		GameObject goPopup = (GameObject)Instantiate(helpPopup);
		goPopup.transform.parent = GameObject.Find("Camera").transform;

		if(MainSceneMNG.getInstance() != null) {
			MainSceneMNG.getInstance().goPnlInfo = goPopup;
		} 
		else if(GameMNG.getInstance() != null) {
			GameMNG.getInstance().pnlMNG.goPnlHelp = goPopup;
		}
	}
}
