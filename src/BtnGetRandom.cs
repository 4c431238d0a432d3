/*
 * Button handler that forwards a click to the assigned GameMNG's getRandom.
 */
using UnityEngine;

public class BtnGetRandom : MonoBehaviour {
	public GameMNG game;
	public void getRandom()
	{
		game.getRandom ();
	}
}
