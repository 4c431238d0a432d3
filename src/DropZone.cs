/*
 * Slot that accepts an NGUI drop of an Item and shows a copy of it, locking the original until
 * another drop or a click clears the slot. btnCombine is notified on each change.
 */
using UnityEngine;

public class DropZone : MonoBehaviour
{
	public Item mItem;
    GameObject goCopy;

    public BtnMakeCombination btnCombine;

    // Listen to these inputs
	public void OnDrop (GameObject dropped)
	{
        Item itemDropped = dropped.GetComponent<Item>();
        if (itemDropped == null) return;
        if (mItem != null)
        {
            mItem.setDraggable(true);
            mItem = null;
			Destroy(goCopy);
			goCopy = null;
        }
        // The copy loses its collider so it takes no input. The original stays in place but is
        // locked instead.
        goCopy = NGUITools.AddChild(gameObject, dropped);
        goCopy.GetComponent<UISprite>().depth = 4;
        Destroy(goCopy.GetComponent<BoxCollider>());
        mItem = itemDropped;
        mItem.setDraggable(false);
        btnCombine.OnChangeItem();
	}

    public void click()
    {
        if (mItem != null)
        {
            mItem.setDraggable(true);
            mItem = null;
            Destroy(goCopy);
            goCopy = null;
        }
        btnCombine.OnChangeItem();
    }

    public Item getOrg()
    {
        if (mItem != null)
        {
            return mItem.getOrg();
        }
        return null;
    }
}
