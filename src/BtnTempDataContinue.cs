/*
 * On click, starts the saved temporary run and hides that prompt panel.
 */
using UnityEngine;

public class BtnTempDataContinue : MonoBehaviour
{
	void OnClick()
	{
		GameMNG.getInstance().startTempData();
		GameMNG.getInstance().goPnlContinueTempData.SetActive(false);
	}
}
