// Stands in for NGUI's TweenScale: moves the local scale from one value to another over a duration,
// once, then turns itself off.
using UnityEngine;

public class TweenScale : MonoBehaviour
{
    public Vector3 from = new Vector3(1f, 1f, 1f);
    public Vector3 to = new Vector3(1f, 1f, 1f);
    public float duration = 1f;

    // 0 at from, 1 at to; the direction is 1 playing forward, -1 in reverse.
    [SerializeField] private float mFactor;
    [SerializeField] private int mDirection = 1;

    public void ResetToBeginning()
    {
        mFactor = mDirection > 0 ? 0f : 1f;
        Sample();
    }

    public void Play(bool forward)
    {
        mDirection = forward ? 1 : -1;
        enabled = true;
    }

    private void Update()
    {
        if (duration <= 0f)
        {
            mFactor = mDirection > 0 ? 1f : 0f;
        }
        else
        {
            mFactor += mDirection * Time.deltaTime / duration;
        }
        if (mFactor > 1f)
        {
            mFactor = 1f;
        }
        if (mFactor < 0f)
        {
            mFactor = 0f;
        }
        Sample();
        if ((mDirection > 0 && mFactor >= 1f) || (mDirection < 0 && mFactor <= 0f))
        {
            enabled = false;
        }
    }

    private void Sample()
    {
        float f = mFactor;
        transform.localScale = new Vector3(from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f, from.z + (to.z - from.z) * f);
    }
}
