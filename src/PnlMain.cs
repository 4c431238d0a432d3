/*
 * Button handlers for a panel: one hides the panel's own object, the other quits the application.
 */
using UnityEngine;

public class PnlMain : MonoBehaviour {

	public	void		closePanel()
	{
		gameObject.SetActive(false);
	}

    public void Quit()
    {

        Application.Quit();

    }
}
