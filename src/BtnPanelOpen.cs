/*
 * On click, activates the game object of the linked main panel.
 */
using UnityEngine;

public class BtnPanelOpen : MonoBehaviour
{
    public PnlMain mPanel;

    public void OnClick()
    {
        mPanel.gameObject.SetActive(true);
    }
}
