/*
 * Enlarges each grid child of a parent scroll view by how near it sits to the view's center,
 * falling back to its starting scale with distance. Start finds the scroll view and this object's
 * grid, derives the falloff distance and records each child's scale. Update then rescales every
 * child from the panel offset.
 */
using UnityEngine;

public class UIScaleOnCenter : MonoBehaviour 
{
	public Vector3 scaleIncreaseBy = Vector3.zero;   
	public int childsInvolved = 2;
	private float maxOffset;                         
	private UISprite[] items;                    
	private Vector3[] startingScale;                 
	private bool scrollViewIsHorizontal;

	UIScrollView mDrag;

	void Start()
	{
		if (mDrag == null)
		{
			mDrag = NGUITools.FindInParents<UIScrollView>(gameObject);

			if (mDrag == null)
			{
				Debug.LogWarning(GetType() + " requires " + typeof(UIScrollView) + " on a parent object in order to work", this);
				Destroy(this);
				return;
			}
		}
		
		UIGrid grid = this.GetComponent<UIGrid>();
		if (grid == null)
		{
			Debug.LogWarning(GetType() + " requires " + typeof(UIGrid) + " object" + " in order to work", this);
			Destroy(this);
			return;
		}
		
		if (grid.arrangement == UIGrid.Arrangement.Horizontal)
		{
			// For example, a cell width of 100 with childsInvolved 2 gives a falloff of 200.
			maxOffset = grid.cellWidth * childsInvolved;
			scrollViewIsHorizontal = true;
		}
		else
		{
			scrollViewIsHorizontal = false;
			maxOffset = grid.cellHeight * childsInvolved;
		}
		
		Transform myTransform = this.transform;
		int itemNums = myTransform.childCount;
		items = new UISprite[itemNums];

		startingScale = new Vector3[itemNums];

		for (int n = 0; n < itemNums; n++)
		{
			Transform child = myTransform.GetChild(n);
			items[n] = child.GetComponentInChildren<UISprite>();
			startingScale[n] = child.localScale;
		}
	}
	
	void Update()
	{
		if (mDrag.panel == null) return;
		
		Transform t = mDrag.panel.cachedTransform;
		Vector3 localPos = t.localPosition;

		
		for (int i = 0, imax = items.Length; i < imax; ++i)
		{
			
			// The panel's local offset plus the child's position is zero when the child is
			// centered. With a falloff of 200, an offset of 50 gives val 0.75 and adds three
			// quarters of scaleIncreaseBy, while an offset of 200 or more keeps the starting
			// scale.
			float off = scrollViewIsHorizontal ? Mathf.Abs(localPos.x + items[i].transform.parent.localPosition.x) : Mathf.Abs(localPos.y + items[i].transform.parent.localPosition.y);
			
			float val = 1f - off / (maxOffset);
			
			if (val > 0f)
			{
				items[i].transform.parent.localScale = new Vector3(startingScale[i].x + (scaleIncreaseBy.x * val), startingScale[i].y + (scaleIncreaseBy.y * val), startingScale[i].z + (scaleIncreaseBy.z * val));
			}
			else
			{
				items[i].transform.parent.localScale = new Vector3(startingScale[i].x, startingScale[i].y , startingScale[i].z);
			}
		}
	}
}
