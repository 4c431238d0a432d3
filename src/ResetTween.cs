/*
 * Whenever the object is enabled, restarts its TweenScale from the beginning, playing forward.
 */
using UnityEngine;

public class ResetTween : MonoBehaviour
{
	void OnEnable()
	{
		this.gameObject.GetComponent<TweenScale>().ResetToBeginning();
		this.gameObject.GetComponent<TweenScale>().Play(true);
	}
}
