/*
 * Pause panel component whose Start and Update do nothing.
 */
using UnityEngine;

public class PnlPause : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
