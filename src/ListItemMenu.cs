/*
 * Holds the button that Combination.getMenu points back at its recipe.
 */
using UnityEngine;

public class ListItemMenu : MonoBehaviour {
    public BtnMakeCombination btn;
}
