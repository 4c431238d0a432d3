/*
 * Holds a GameMNG reference for a start-wave button; startWave performs no action when called.
 */
using UnityEngine;

public class BtnStartWave : MonoBehaviour {
	public GameMNG game;
	public void startWave()
	{
	}
}
