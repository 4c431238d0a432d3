// Stands in for NGUI's UIScrollView: moves its panel (on the same object) to scroll the content.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    // Moves the panel by the amount and its clip offset by the opposite amount, so the clipped
    // area stays put on screen while the content moves.
    public void MoveRelative(Vector3 relative)
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(p.x + relative.x, p.y + relative.y, p.z + relative.z);
        UIPanel pnl = panel;
        if (pnl != null)
        {
            Vector2 off = pnl.clipOffset;
            pnl.clipOffset = new Vector2(off.x - relative.x, off.y - relative.y);
        }
    }
}
