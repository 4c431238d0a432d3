/*
 * Holds the item placed in one slot. setItem clones an item template as an NGUI child one unit
 * nearer in z, so it draws in front of the slot, initialises it with the template and price, and
 * links it back here; getOrg returns that template, or null when empty.
 */
using UnityEngine;

public class Place : MonoBehaviour{

	public int nPosition;
	public Item mItem;

	public Item getItem()
	{
		return mItem;
	}

	public void setItem(string str)
	{
		for(int i=0; i<ResourceMNG.getInstance().listItem.Count; i++)
		{
			if( ResourceMNG.getInstance().listItem[i].name == str )
			{
				setItem(ResourceMNG.getInstance().listItem[i], ResourceMNG.getInstance().listItem[i].GetComponent<Item>().nPrice);
			}
		}
	}

	public void setItem(GameObject goOrg, int nPrice)
	{
		// A null template only clears the reference; any child created earlier stays in place.
		if(goOrg == null)
		{
			mItem = null;
			return;
		}


		GameObject child = NGUITools.AddChild(this.gameObject, goOrg);
		child.GetComponent<UISprite>().depth = 5;
		child.GetComponent<UISprite>().SetDimensions(84, 84);
		Vector3 pos = this.gameObject.transform.position;
		pos.z -= 1;
		child.transform.position = pos;

		Item itemChild = child.GetComponent<Item>();
		itemChild.init(goOrg.GetComponent<Item>(), nPrice);
		itemChild.setPlace(this);

		mItem = itemChild;
	}

	public void OnMouseDown()
	{
	}

	public void deleteItem()
	{
		Destroy(mItem.gameObject);
		mItem = null;
	}

	public Item getOrg()
	{
		if(mItem == null)
		{
			return null;
		}
		else
		{
			return mItem.itemOrg;
		}
	}
}
