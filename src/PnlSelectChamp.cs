/*
 * Champion selection panel. The scroll item with the largest scale is taken as the shown champion,
 * and the buy, select or selected button is switched to match its owned and chosen state in
 * ProgramDataMNG. Buying spends diamonds, selecting stores the choice, and a rewarded ad grants
 * gems. Each of these saves data and then refreshes the buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class PnlSelectChamp : MonoBehaviour {

	public UIScrollView		mScroll;
	public UIGrid			mGrid;

	/// <summary>
	/// Index shared by listChampSelect, listChampHave and listChampPrice for the champion in view;
	/// Update recomputes it every frame.
	/// </summary>
	public int				nSelect;

	public UILabel			labelGemHave,
                            labelBtnBuy;

                            public GameObject   goBtnBuy,
							goBtnSelect,
							goBtnSelected;

	public UILabel			champName;

	public	List<GameObject>	listChampSelect;

	bool	bInit;
    /// <summary>
    /// When false, Awake hides the panel and leaves bInit unset, so OnEnable does the first
    /// positioning when the panel is later shown.
    /// </summary>
    public bool bMain = true;

	void	Awake()
	{
        if (!bMain)
        {
            gameObject.SetActive(false);
            return;
        }

		// Scrolls left one cell width per index so the saved champion starts in view; for example,
		// index 2 with cellWidth 300 moves x by -600.
		Vector3      mMove = new Vector3 (- mGrid.cellWidth * ProgramDataMNG.getInstance().nChampSelect, 0f, 0f);
		mScroll.MoveRelative (mMove);
				
		setValidBtn ();
		bInit = true;
    }

	/// <summary>
	/// Unity calls OnEnable right after Awake on an active object. Once Awake has initialized, this
	/// returns early, so the scroll is moved only once.
	/// </summary>
	void OnEnable()
	{
		if (bInit)
		{
			return;
		}

		Vector3      mMove = new Vector3 (- mGrid.cellWidth * ProgramDataMNG.getInstance().nChampSelect, 0f, 0f);
        Debug.Log(mMove);
		mScroll.MoveRelative (mMove);
				
		setValidBtn ();
		bInit = true;
	}

	// Update is called once per frame
	void Update () 
	{
		labelGemHave.text = ProgramDataMNG.getInstance().nDiamond.ToString();

		// The champion in view is the item with the largest local scale. Strict > keeps the lowest
		// index on a tie, and buttons are rebuilt only when the choice changes.
		int		nMaxIndex = 0;
		for (int i = 0; i < listChampSelect.Count; i++)
		{
			if (listChampSelect[i].gameObject.transform.localScale.magnitude > listChampSelect[nMaxIndex].gameObject.transform.localScale.magnitude)
			{
				nMaxIndex = i;
			}
		}

		if (nSelect != nMaxIndex)
		{
			nSelect = nMaxIndex;

			setValidBtn();
		}

	}

	public		void	selectChamp()
	{
		ProgramDataMNG.getInstance().nChampSelect = nSelect;

		ProgramDataMNG.getInstance().saveData();

		setValidBtn();
	}

	/// <summary>
	/// Hides all three buttons, then shows exactly one. Buy shows when the champion is not owned
	/// (listChampHave 0), selected when it is the saved choice, and select otherwise. The champion
	/// name is refreshed last.
	/// </summary>
	void		setValidBtn()
	{
        goBtnBuy.SetActive(false);
		goBtnSelect.SetActive(false);
		goBtnSelected.SetActive(false);

		if (ProgramDataMNG.getInstance().listChampHave[nSelect] == 0)
		{
            goBtnBuy.SetActive(true);
			labelBtnBuy.text = ProgramDataMNG.getInstance().listChampPrice[nSelect].ToString();
            
            // When the price exceeds the diamonds held, buy stays visible but is drawn at half
            // alpha in the disabled state; otherwise it is full alpha and normal.
            if(ProgramDataMNG.getInstance().listChampPrice[nSelect] > ProgramDataMNG.getInstance().nDiamond)
            {
                goBtnBuy.GetComponent<UIButton>().disabledColor = new Color(1, 1, 1, 0.5f);
                goBtnBuy.GetComponent<UIButton>().hover = new Color(1, 1, 1, 0.5f);
                goBtnBuy.GetComponent<UIButton>().pressed = new Color(1, 1, 1, 0.5f);
                goBtnBuy.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 0.5f);

                goBtnBuy.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, false);


            }
            else
            {
                goBtnBuy.GetComponent<UIButton>().disabledColor = new Color(1, 1, 1, 1f);
                goBtnBuy.GetComponent<UIButton>().hover = new Color(1, 1, 1, 1f);
                goBtnBuy.GetComponent<UIButton>().pressed = new Color(1, 1, 1, 1f);
                goBtnBuy.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 1f);

                goBtnBuy.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            }

		}
        else if (nSelect == ProgramDataMNG.getInstance().nChampSelect)
        {
            goBtnSelected.SetActive(true);
        }
        else
        {
            goBtnSelect.SetActive(true);
        }
        setChampName();

	}
	/// <summary>
	/// Does nothing when diamonds are short. Otherwise it deducts the price, marks the champion
	/// owned with 1 and saves before refreshing the buttons.
	/// </summary>
	public		void	buyChamp()
	{
        if(ProgramDataMNG.getInstance().nDiamond < ProgramDataMNG.getInstance().listChampPrice[nSelect])
        {
            return;
        }
        ProgramDataMNG.getInstance().nDiamond -= ProgramDataMNG.getInstance().listChampPrice[nSelect];
        ProgramDataMNG.getInstance().listChampHave[nSelect] = 1;
        ProgramDataMNG.getInstance().saveData();

        setValidBtn();
    }

    public void watchAd()
    {
        ThirdPartyAdsMNG.getInstance().nAdType = 0;
        ThirdPartyAdsMNG.getInstance().RewardShow();
    }

    public void afterViewedAD()
    { 
        // Int Random.Range excludes its maximum, so the reward is 100 to 300 gems.
        int     nGemReward = Random.Range(100, 301);
        // Shows the popup through whichever scene manager is present; the gems are added below
        // either way.
        if (MainSceneMNG.getInstance() != null)
        {
            MainSceneMNG.getInstance().getGem(nGemReward);
            
                            
        }
        else if (OverMNG.getInstance() != null)
        {
            OverMNG.getInstance().getGem(nGemReward);
        }

        ProgramDataMNG.getInstance().nDiamond += nGemReward;
        ProgramDataMNG.getInstance().saveData();

        setValidBtn();

    }

    /// <summary>
    /// Sets the localization key and value for indices 0–3; any other index keeps the previous
    /// name.
    /// </summary>
    public void setChampName()
    {
        if (nSelect == 0)
        {
            champName.GetComponent<UILocalize>().key = "teemo";
            champName.GetComponent<UILocalize>().value = Localization.Get("teemo");

        }
        if (nSelect == 1)
        {
            champName.GetComponent<UILocalize>().key = "ezreal";
            champName.GetComponent<UILocalize>().value = Localization.Get("ezreal");
        }
        if (nSelect == 2)
        {
            champName.GetComponent<UILocalize>().key = "heimerdinger";
            champName.GetComponent<UILocalize>().value = Localization.Get("heimerdinger");
        }
        if (nSelect == 3)
        {
            champName.GetComponent<UILocalize>().key = "kogmaw";
            champName.GetComponent<UILocalize>().value = Localization.Get("kogmaw");
        }

    }

}
