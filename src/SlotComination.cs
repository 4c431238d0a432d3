/*
 * Slot component whose private click only writes a debug log line.
 */
using UnityEngine;

public class SlotComination : MonoBehaviour
{
    private void click()
    {
        Debug.Log("a");
    }
}
