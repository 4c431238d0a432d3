/*
 * Popup component that asks GameMNG to destroy it; nType is not read here.
 */
using UnityEngine;

public class PopupDestroyer : MonoBehaviour
{
    public int nType;

    public void destroy()
    {
        GameMNG.getInstance().destroyPopup(this);
    }
}
