/*
 * On click, deactivates the assigned panel game object without destroying it.
 */
using UnityEngine;

public class BtnClosePnl : MonoBehaviour {
    public GameObject goPnl;

    void OnClick()
    {
        goPnl.SetActive(false);
    }
}
