/*
 * Once at least one second has accumulated since this scene started, loads the Main scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NoticeMNG : MonoBehaviour
{
    private float fUpdate = 0;
    void Update()
    {
        fUpdate += Time.deltaTime;
        if (fUpdate >= 1.0f)
            SceneManager.LoadScene("Main");
    }
}
