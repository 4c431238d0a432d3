// Stands in for NGUI's UIWidget: the base of labels and sprites (colour, depth).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    // Protected, not private, so the engine's clone sees them on derived types too.
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mDepth;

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

    // Sizes the widget; nothing is drawn here and nothing reads the size, so it is not kept.
    public void SetDimensions(int w, int h)
    {
    }

    // Sizes the widget to its content; nothing is drawn here, so the size is kept.
    public void MakePixelPerfect()
    {
    }
}
