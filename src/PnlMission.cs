/*
 * Mission panel that only hides itself when closed.
 */
using UnityEngine;

public class PnlMission : MonoBehaviour
{
    public void closePnl()
    {
        gameObject.SetActive(false);
    }
}
