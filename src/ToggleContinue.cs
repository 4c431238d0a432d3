/*
 * Every frame, shows goContinue only while bContinue is true. A click flips that setting and saves
 * it immediately.
 */
using UnityEngine;

public class ToggleContinue : MonoBehaviour
{
    public GameObject goContinue;

    public void Update()
    {
        goContinue.SetActive(ProgramDataMNG.getInstance().bContinue);
    }


    public void OnClick()
    {
		ProgramDataMNG.getInstance().bContinue = !ProgramDataMNG.getInstance().bContinue;
		ProgramDataMNG.getInstance().saveData();
    }
}
