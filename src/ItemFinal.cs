/*
 * Component whose only member is the Item reference mItem.
 */
using UnityEngine;

public class ItemFinal : MonoBehaviour {

	public Item mItem;

}
