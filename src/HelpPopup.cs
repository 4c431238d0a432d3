/*
 * Tab switcher for a help popup with tutorial, stats info and tips panels. Each tab method shows
 * only its own panel, resets all three button sprites to the default through SetButtonDeactive,
 * and then marks its own button selected. The reset must come first, because it would otherwise
 * overwrite the selection. Enabling the popup always opens the tutorial tab.
 */
using UnityEngine;

public class HelpPopup : MonoBehaviour
{

	public GameObject tutorialPanel;
	public GameObject statsInfoPanel;
	public GameObject tipsPanel;

	public GameObject tutorialBtn;
	public GameObject statsInfoBtn;
	public GameObject tipsBtn;

	void OnEnable()
	{
		TutorialOn();
	}

	public void TutorialOn()
	{
		tutorialPanel.SetActive(true);
		statsInfoPanel.SetActive(false);
		tipsPanel.SetActive(false);
		SetButtonDeactive();
		tutorialBtn.GetComponent<UIButton>().normalSprite = "Btn_Basic_Selected";
	}

	public void StatsInfoOn()
	{
		tutorialPanel.SetActive(false);
		statsInfoPanel.SetActive(true);
		tipsPanel.SetActive(false);
		SetButtonDeactive();
		statsInfoBtn.GetComponent<UIButton>().normalSprite = "Btn_Basic_Selected";
	}

	public void TipsOn()
	{
		tutorialPanel.SetActive(false);
		statsInfoPanel.SetActive(false);
		tipsPanel.SetActive(true);
		SetButtonDeactive();
		tipsBtn.GetComponent<UIButton>().normalSprite = "Btn_Basic_Selected";
	}

	void SetButtonDeactive()
	{
		tutorialBtn.GetComponent<UIButton>().normalSprite = "Btn_Basic_Default";
		statsInfoBtn.GetComponent<UIButton>().normalSprite = "Btn_Basic_Default";
		tipsBtn.GetComponent<UIButton>().normalSprite = "Btn_Basic_Default";
	}
}
