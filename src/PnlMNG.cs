/*
 * Coordinates the in-game overlay panels: opening a side panel through opnePnl closes the others
 * and highlights its side button, and closePnl hides one and restores whatever it paused. Update
 * maps Escape to closing the topmost layer in a fixed priority order. isOpening is the shared test
 * for anything covering the board, and it keeps the reward box collider off while that holds.
 */
using UnityEngine;
using System.Collections.Generic;

public class PnlMNG : MonoBehaviour
{
	public PnlChampionInfo pnlChampionInfo;
	public PnlItemInfo pnlItemInfo;
	public PnlItemDic pnlItemDic;
	public PnlMission pnlMission;
	public PnlRpShop pnlRpShop;
	public PnlAdGift pnlAdGift;

	public GameObject goContinue;
	public GameObject goPnlSpeed;
	public GameObject goPnlPause;

	public GameObject goPnlHelp;

	//side btn
	public BtnContinue btnContinue;
	public GameObject btnSideDic;
	public GameObject btnSideChamp;
	public GameObject btnSideMission;
	public GameObject btnSideRpShop;

	public List<UILabel> listLabelDeathBy;

	public GameObject goPnlGetGem;
	public UILabel labelGetGemValue;

	public RpBox mBox;

	void Awake()
	{
	}

	/// <summary>
	/// The ad gift panel pauses play by parking the current speed in btnSpeed.nSpeed and setting
	/// fPlaySpeed to 0; closePnl restores it from there.
	/// </summary>
	public void opnePnl(GameObject go)
	{
		if (go == pnlAdGift.gameObject)
		{
			go.SetActive(true);

			GameMNG.getInstance().btnSpeed.nSpeed = GameMNG.fPlaySpeed;
			GameMNG.fPlaySpeed = 0;

			pnlAdGift.setRandomValue(mBox);
		}
		else if (pnlChampionInfo.gameObject == go)
		{
			pnlRpShop.closePnl();

			pnlItemDic.closePnl();
			pnlItemInfo.closePnl();
			pnlMission.closePnl();

			pnlChampionInfo.openPnl();
			setBtnDeactive();

			// Side panels reset all four side buttons before marking their own; item info,
			// continue and speed reset them without marking any.
			btnSideChamp.GetComponent<UISprite>().spriteName = "Btn_SideMenu_Selected";
		}
		else if (pnlItemDic.gameObject == go)
		{
			pnlRpShop.closePnl();

			pnlItemInfo.closePnl();
			pnlChampionInfo.closePnl();
			pnlMission.closePnl();

			pnlItemDic.openPnl();
			setBtnDeactive();

			btnSideDic.GetComponent<UISprite>().spriteName = "Btn_SideMenu_Selected";
		}
		else if (pnlRpShop.gameObject == go)
		{
			pnlRpShop.openPnl();

			pnlItemInfo.closePnl();
			pnlChampionInfo.closePnl();
			pnlItemDic.closePnl();
			pnlMission.closePnl();

			setBtnDeactive();

			setBtnDeactive();
			btnSideRpShop.GetComponent<UISprite>().spriteName = "Btn_SideMenu_Selected";
		}
		else if (pnlItemInfo.gameObject == go)
		{
			pnlRpShop.closePnl();

			pnlChampionInfo.closePnl();
			pnlItemDic.closePnl();
			pnlMission.closePnl();

			pnlItemInfo.gameObject.SetActive(true);

			setBtnDeactive();
		}
		else if (pnlMission.gameObject == go)
		{
			pnlRpShop.closePnl();

			pnlChampionInfo.closePnl();
			pnlItemDic.closePnl();
			pnlItemInfo.closePnl();

			pnlMission.gameObject.SetActive(true);

			setBtnDeactive();
			btnSideMission.GetComponent<UISprite>().spriteName = "Btn_SideMenu_Selected";
		}
		else if (goContinue == go)
		{
			pnlRpShop.closePnl();

			pnlChampionInfo.closePnl();
			pnlItemDic.closePnl();
			pnlItemInfo.closePnl();
			pnlMission.closePnl();

			// One of three cause-of-death labels is shown: a time death outranks an HP death, and
			// label 0 covers every other case.
			if(ProgramDataMNG.getInstance().bDeathByTime)
			{
				listLabelDeathBy[0].gameObject.SetActive(false);
				listLabelDeathBy[1].gameObject.SetActive(false);
				listLabelDeathBy[2].gameObject.SetActive(true);
			}
			else if(ProgramDataMNG.getInstance().bDeathByHp)
			{
				listLabelDeathBy[0].gameObject.SetActive(false);
				listLabelDeathBy[1].gameObject.SetActive(true);
				listLabelDeathBy[2].gameObject.SetActive(false);
			}
			else
			{
				listLabelDeathBy[0].gameObject.SetActive(true);
				listLabelDeathBy[1].gameObject.SetActive(false);
				listLabelDeathBy[2].gameObject.SetActive(false);
			}

			btnContinue.setBtnState();

			setBtnDeactive();

			goContinue.SetActive(true);
		}
		else if (goPnlSpeed == go)
		{
			pnlRpShop.closePnl();

			pnlChampionInfo.closePnl();
			pnlItemDic.closePnl();
			pnlItemInfo.closePnl();
			pnlMission.closePnl();

			goContinue.SetActive(false);

			setBtnDeactive();

			goPnlSpeed.SetActive(true);
		}

		// Any call, even with a panel not matched above, disables the box collider.
		if(mBox != null)
		{
			mBox.checkPnlCover(true);
		}
	}

	public void closePnl(GameObject go)
	{
		// Closing re-enables the collider at once; if another panel is still open, the next Update
		// turns it off again through isOpening.
		if(mBox != null)
		{
			mBox.checkPnlCover(false);
		}

		go.SetActive(false);

		if (go == pnlAdGift.gameObject)
		{
			GameMNG.fPlaySpeed = GameMNG.getInstance().btnSpeed.nSpeed;
		}

		if (go != pnlItemInfo.gameObject)
			GameMNG.getInstance().pnlMNG.setBtnDeactive();

		// Closing the speed panel also resumes the game through GameMNG.
		if (go == goPnlSpeed)
		{
			GameMNG.getInstance().resume();
		}
	}

	public void setBox(RpBox box)
	{
		mBox = box;

		// A box registered while a panel is already open starts with its collider off.
		if(isOpening())
			mBox.checkPnlCover(true);
	}

	public void setBtnDeactive()
	{
		btnSideChamp.GetComponent<UISprite>().spriteName = "Btn_SideMenu_Default";
		btnSideDic.GetComponent<UISprite>().spriteName = "Btn_SideMenu_Default";
		btnSideMission.GetComponent<UISprite>().spriteName = "Btn_SideMenu_Default";
		btnSideRpShop.GetComponent<UISprite>().spriteName = "Btn_SideMenu_Default";
	}

	/// <summary>
	/// Unlike isOpening, this tests active rather than activeSelf and ignores the help and pause
	/// panels.
	/// </summary>
	public bool isOpeningLegacy()
	{
		if (pnlChampionInfo.gameObject.active)
			return true;

		if (pnlItemInfo.gameObject.active)
			return true;

		if (pnlItemDic.gameObject.active)
			return true;

		if (pnlMission.gameObject.active)
			return true;

		if (pnlRpShop.gameObject.active)
			return true;

		if (pnlAdGift.gameObject.active)
			return true;

		if (goContinue.active)
			return true;

		if (goPnlSpeed.active)
			return true;

		return false;
	}

	void Update()
	{
		// Each press closes one layer, in order: help, pause, item info, champion info,
		// dictionary, mission, RP shop, ad gift, speed. The continue panel swallows the key, and
		// with nothing open it pauses the game.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			//esc 작동순서
			if (goPnlHelp != null && goPnlHelp.activeSelf)
			{
				// Help is destroyed, not hidden; Unity's null comparison then treats goPnlHelp as
				// null, so later checks skip it. Speed returns to 1 only when the pause panel is
				// not showing.
				Destroy(goPnlHelp);

				if (!goPnlPause.activeSelf)
				{
					GameMNG.fPlaySpeed = 1;

					Debug.Log("destroy");
				}

				return;
			}

			if (goPnlPause.activeSelf)
			{
				GameMNG.getInstance().resume();
				return;
			}

			if (pnlItemInfo.gameObject.activeSelf)
			{
				closePnl(pnlItemInfo.gameObject);
				return;
			}

			if (pnlChampionInfo.gameObject.activeSelf)
			{
				closePnl(pnlChampionInfo.gameObject);
				return;
			}

			if (pnlItemDic.gameObject.activeSelf)
			{
				closePnl(pnlItemDic.gameObject);
				return;
			}

			if (pnlMission.gameObject.activeSelf)
			{
				closePnl(pnlMission.gameObject);
				return;
			}

			if (pnlRpShop.gameObject.activeSelf)
			{
				closePnl(pnlRpShop.gameObject);
				return;
			}

			if (pnlAdGift.gameObject.activeSelf)
			{
				closePnl(pnlAdGift.gameObject);
				return;
			}

			if (goContinue.activeSelf)
			{
				return;
			}

			if (goPnlSpeed.activeSelf)
			{
				closePnl(goPnlSpeed);
				return;
			}

			GameMNG.getInstance().pause(false);
		}

		// Syncing every frame corrects any collider state left over from opnePnl or closePnl.
		if(mBox != null)
			mBox.checkPnlCover(isOpening());
	}

	public bool isOpening()
	{
		if (goPnlHelp != null && goPnlHelp.activeSelf)
			return true;

		if (goPnlPause.activeSelf)
			return true;

		if (pnlItemInfo.gameObject.activeSelf)
			return true;

		if (pnlChampionInfo.gameObject.activeSelf)
			return true;

		if (pnlItemDic.gameObject.activeSelf)
			return true;

		if (pnlMission.gameObject.activeSelf)
			return true;

		if (pnlRpShop.gameObject.activeSelf)
			return true;

		if (pnlAdGift.gameObject.activeSelf)
			return true;

		if (goContinue.activeSelf)
			return true;

		if (goPnlSpeed.activeSelf)
			return true;
		
		return false;
	}

	/// <summary>
	/// Shows the gem panel with the amount; nothing here hides it again.
	/// </summary>
	public void getGem(int nGem)
	{
		goPnlGetGem.SetActive(true);

		labelGetGemValue.text = nGem.ToString();
	}
}
