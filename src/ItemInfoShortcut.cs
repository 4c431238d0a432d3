/*
 * Item slot that copies an Item onto its sprite and all four button sprites, and forwards clicks
 * to GameMNG's item info. A null item shows a brown empty-slot sprite when isMade is set, or the
 * "none" sprite otherwise. For a non-made item, goExclamation is shown when CombinationMNG reports
 * the item's itemOrg as combinable.
 */
using UnityEngine;

public class ItemInfoShortcut : MonoBehaviour {
	public Item mItem;
	
	public GameObject goExclamation;

	public void setItem(Item item, bool isMade = false)
	{
		mItem = item;
		
		if (mItem == null) 
		{
			if(isMade)
			{
				GetComponent<UISprite>().spriteName = "Img_EmptyItemSlot_Brown";
				GetComponent<UIButton>().pressedSprite = "Img_EmptyItemSlot_Brown";
				GetComponent<UIButton>().disabledSprite = "Img_EmptyItemSlot_Brown";
				GetComponent<UIButton>().hoverSprite = "Img_EmptyItemSlot_Brown";
				GetComponent<UIButton>().normalSprite = "Img_EmptyItemSlot_Brown";
			}
			else
			{
				GetComponent<UISprite>().spriteName = "none";
				GetComponent<UIButton>().pressedSprite = "none";
				GetComponent<UIButton>().disabledSprite = "none";
				GetComponent<UIButton>().hoverSprite = "none";
				GetComponent<UIButton>().normalSprite = "none";
				if(goExclamation != null)
				{
					goExclamation.SetActive(false);
				}
			}
			
			
			return;
		}
		
		GetComponent<UISprite>().spriteName = item.spriteName;
		GetComponent<UIButton>().pressedSprite = item.spriteName;
		GetComponent<UIButton>().disabledSprite = item.spriteName;
		GetComponent<UIButton>().hoverSprite = item.spriteName;
		GetComponent<UIButton>().normalSprite = item.spriteName;
		
		// Made slots skip the exclamation update, so the exclamation keeps whatever state it
		// already had.
		if(isMade)
			return;

		if (goExclamation != null) 
		{
			if(CombinationMNG.getInstance().isCombinable(item.itemOrg))
			{
				goExclamation.SetActive(true);
			}
			else{
				goExclamation.SetActive(false);
			}
		}
	}
	
	
	public void click()
	{
		if (mItem == null)
			return;
		
		GameMNG.getInstance ().setItemInfo (mItem);
	}

	/// <summary>
	/// Unlike click, this opens pnlItemInfo directly and passes mItem even when it is null.
	/// </summary>
	public void clickDictionary()
	{
		GameMNG.getInstance ().pnlItemInfo.gameObject.SetActive (true);
		
		GameMNG.getInstance ().pnlItemInfo.setItem (mItem);
	}
	
}
