/*
 * Hides its object fTick seconds after activation by counting down each frame. Disabling resets
 * the timer, so the next activation waits the full fTick again.
 */
using UnityEngine;

public class TimerActiveFalse : MonoBehaviour
{
    public float fTick;
    private float fTimer = 0;

    private void Awake()
    {
        fTimer = fTick;
    }

    private void Update()
    {
        fTimer -= Time.deltaTime;
        if(fTimer < 0)
        {
            gameObject.SetActive(false);
            fTimer = fTick;
        }
    }

    private void OnDisable()
    {
        gameObject.SetActive(false);
        fTimer = fTick;
    }
}
