/*
 * Destroys its own GameObject. If a GameMNG exists, its help panel is set and the pause panel is
 * inactive, it first resets GameMNG.fPlaySpeed to 1.
 */
using UnityEngine;

public class Destroy : MonoBehaviour
{
	public void DestoryObj()
	{
		if(GameMNG.getInstance()!=null && GameMNG.getInstance().pnlMNG.goPnlHelp != null)
		{	
			if(GameMNG.getInstance().pnlMNG.goPnlHelp != null && !GameMNG.getInstance().pnlMNG.goPnlPause.activeSelf)
			{
				GameMNG.fPlaySpeed = 1;
				Debug.Log("destroy");
			}
		}

		Destroy(this.gameObject);
	}
}
