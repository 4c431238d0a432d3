// Stands in for NGUI's UIPanel: a clipped area whose offset a scroll view moves.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] private Vector2 mClipOffset;

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }

    // Nothing is drawn here, so there is nothing to rebuild.
    public void Refresh()
    {
    }
}
