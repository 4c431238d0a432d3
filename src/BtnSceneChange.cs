/*
 * On click, loads the Game or Main scene according to the scene value set in the Inspector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BtnSceneChange : MonoBehaviour {

	public BtnScene scene;

	public enum BtnScene {
		Game, Main
	}

	public void click() {
		if(scene == BtnScene.Game) {
			SceneManager.LoadScene("Game");
		}else if(scene == BtnScene.Main) {
			SceneManager.LoadScene("Main");
		}
	}

}
