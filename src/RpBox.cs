/*
 * Clickable reward box: a click opens the ad gift panel, and init places it, registers it with
 * PnlMNG and picks a reward range from the integer passed in.
 */
using UnityEngine;

public class RpBox : MonoBehaviour {

	public BoxCollider2D coll;
	public int nMin;
	public int nMax;

	void OnMouseDown()
	{
		GameMNG.getInstance().pnlMNG.opnePnl(GameMNG.getInstance().pnlMNG.pnlAdGift.gameObject);
	}
	
	public void init(int i)
	{
		gameObject.transform.position = new Vector3(-1.1f, 1.9f, -1f);

		GameMNG.getInstance().pnlMNG.setBox(this);

		// Ranges follow bands of i, so i = 30 gives 5 to 20; values in the gaps, such as 21 to 24,
		// leave nMin and nMax unchanged.
		if (i >= 5 && i <= 20)
		{
			nMin = 2;
			nMax = 8;
		}
		else if (i >= 25 && i <= 35)
		{
			nMin = 5;
			nMax = 20;
		}
		else if (i >= 40 && i <= 50)
		{
			nMin = 20;
			nMax = 50;
		}
		else if (i >= 55 && i <= 65)
		{
			nMin = 20;
			nMax = 50;
		}
		else if (i >= 70 && i <= 80)
		{
			nMin = 35;
			nMax = 80;
		}
		else if (i >= 85 && i <= 100)
		{
			nMin = 55;
			nMax = 110;
		}
		else if (i >= 105 && i <= 115)
		{
			nMin = 80;
			nMax = 160;
		}
		else if (i >= 120 && i <= 135)
		{
			nMin = 120;
			nMax = 200;
		}
		else if (i >= 140 && i <= 150)
		{
			nMin = 160;
			nMax = 250;
		}
		else if (i >= 155 && i <= 200)
		{
			nMin = 200;
			nMax = 340;
		}
		else if (i >= 205)
		{
			nMin = 300;
			nMax = 500;
		}

		if (GameMNG.getInstance().pnlMNG.isOpening())
			checkPnlCover(true);
	}

	/// <summary>
	/// The collider is off while a panel covers the board, so clicks cannot reach the box.
	/// </summary>
	public void checkPnlCover(bool bCover)
	{
		if(bCover)
			coll.enabled = false;
		else
			coll.enabled = true;
	}
}
