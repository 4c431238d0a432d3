/*
 * Starts a run by loading scene index 2. mType picks how: StartNormal clears the saved temporary
 * run first, StartTemp keeps it, and StartMain asks first when a saved run exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BtnStartGame : MonoBehaviour
{
    public enum Type
    {
        StartMain,
        StartTemp,
        StartNormal,
    }
    public Type mType;

    public UILabel labelLevel;
    void OnClick()
    {
        if (mType == Type.StartMain)
        {
            clickStartMain();
        }
        else if (mType == Type.StartNormal)
        {
            PlayerPrefs.SetString("tempData", string.Empty);
            SceneManager.LoadScene(2);
        }
        else if (mType == Type.StartTemp)
        {
            SceneManager.LoadScene(2);
        }
    }

    void clickStartMain()
    {
        // A non-empty tempData means a saved run exists, so the load panel opens and shows
        // tempWave minus one; a stored 5 shows "Wave : 4".
        if (PlayerPrefs.GetString("tempData") != string.Empty)
        {
            MainSceneMNG.getInstance().goPnlLoadTemp.SetActive(true);
            labelLevel.text = "Wave : "+(PlayerPrefs.GetInt("tempWave") - 1).ToString();
        }
        else
        {
            SceneManager.LoadScene(2);
        }
    }
}
