/*
 * Runs a crafting button over a set of drop zones. OnChangeItem scans CombinationMNG's
 * combinations in order, keeps the first one that fits the filled zones and previews its result in
 * mResult. onClick passes that combination and the zones to GameMNG.makeCombination, then clear
 * clicks every zone and empties the preview.
 */
using UnityEngine;
using System.Collections.Generic;

public class BtnMakeCombination : MonoBehaviour {
	public Combination mCombination;
	public ResultItem mResult;

	public List<DropZone> listDropZone;
	
	
	public void onClick()
	{
		if (mCombination == null) {
			return;
		}

		GameMNG.getInstance().makeCombination (mCombination,listDropZone);

		clear ();
	}
	
	public void clear()
	{
		for (int a =0; a < listDropZone.Count; a++) 
		{
			listDropZone[a].click();
		}

		mResult.setItem (null);
	}
	
	public void OnChangeItem()
	{

		bool haveMatch = false;

		for (int a=0; a < CombinationMNG.getInstance().listCombination.Count; a++) 
		{
			if (isCombineAble(CombinationMNG.getInstance().listCombination[a])) 
			{
				
				haveMatch = true;
				mCombination = CombinationMNG.getInstance().listCombination[a];
				break;
			}
		}

		if (!haveMatch) 
		{
			mCombination = null;
		}


		if (mCombination != null) 
		{
			mResult.setItem (mCombination.itemDone);
		} else 
		{
			mResult.setItem(null);
		}

	}
	
	/// <summary>
	/// Each required item is paired with a different zone whose getOrg equals it, and matches
	/// prevents a zone from being reused. The check succeeds only if every item found a zone and no
	/// filled zone is left unpaired. Example: recipe [A,B] with zones A, B and C all filled gives 2
	/// matches against 3 filled zones, so it fails.
	/// </summary>
	bool isCombineAble(Combination combination)
	{
		List<int > matches = new List<int>();
		
		for (int a=0; a < combination.listItem.Count; a++) 
		{
			for (int b=0; b < listDropZone.Count; b++) 
			{
				bool alreadyChecked = false;
				for(int c=0; c < matches.Count; c++)
				{
					if(b == matches[c])
					{
						alreadyChecked = true;
						break;
					}
				}
				
				if(alreadyChecked)
				{
					continue;
				}
				
				if(listDropZone[b].getOrg() == combination.listItem[a])
				{
					matches.Add(b);
					break;
				}
				
			}
		}
		
		if( matches.Count == combination.listItem.Count && matches.Count == getDropzoneItemCount())
		{
			return true;
		}
		
		return false;
	}
	
	int getDropzoneItemCount()
	{
		int nCount = 0;
		for(int a=0 ;a < listDropZone.Count; a++)
		{
			if(listDropZone[a].mItem != null)
			{
				nCount++;
			}
		}
		
		return nCount;
		
	}
}
