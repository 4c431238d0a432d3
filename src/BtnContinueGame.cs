/*
 * Resumes the game, clears bContinue, then hides the continue panel.
 */
using UnityEngine;

public class BtnContinueGame : MonoBehaviour{

	void OnClick()
	{
		GameMNG.getInstance().continueGame();
		GameMNG.getInstance().bContinue = false;

		GameMNG.getInstance().goPnlContinue.SetActive(false);
	}
}
