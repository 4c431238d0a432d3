/*
 * Saves the current play data, then loads the scene at build index 1.
 */
using UnityEngine;

public class BtnAbandonGame : MonoBehaviour
{
    private void OnClick()
    {
        GameMNG.getInstance().savePlayingData();
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }

}
