// Stands in for NGUI's UIWidget: the base of labels and sprites (colour, depth, size).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    // Protected, not private, so the engine's clone sees them on derived types too.
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mDepth;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public void SetDimensions(int w, int h)
    {
        mWidth = w;
        mHeight = h;
    }

    // Sizes the widget to its content; nothing is drawn here, so the size is kept.
    public void MakePixelPerfect()
    {
    }
}
