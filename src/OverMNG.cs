/*
 * Runs the game over scene. Awake copies the finished run's results from ProgramDataMNG into the
 * UI: stats, slot counts and items, champion image and name, final wave and gems. It then credits
 * the gems, saves, reports score and achievements through GPGMNG, and shows an interstitial.
 * Update keeps the champion, quest and upgrade notice icons in sync and handles the back key.
 * upgradeAd grants one random rune level and shows it in a panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// 게임 오버 메니저는, 게임 오버 씬의 모든 동작을 컨트롤 한다.
/// </summary>
public class OverMNG : MonoBehaviour {


	// static인 instance 변수 선언
	static OverMNG instance = null;


	public List<UISprite> listFinalSlotSprite;		// 인벤 슬롯에 들어가있는 아이템들의 스프라이트
	public List<UILabel> listFinalSlotLabel;		// 인벤 슬롯에 들어가있는 아이템들의 갯수표시 라벨
	public List<UISprite> listItemSlotSprite;		// 인벤 슬롯에 들어가있는

	public List<UILabel> listStatLabel;				// 활약 라벨들
	public List<bool> listGameStatBool;              // 퍼센테이지 표시 여부

	/// <summary>
	/// Per-stat flags for 1, 2 or 3 decimal places. Awake applies them in that order, so the
	/// highest flag that is set wins.
	/// </summary>
	public List<bool> listStatDecimal1;
	public List<bool> listStatDecimal2;
	public List<bool> listStatDecimal3;

	public UILabel labelFinalWave;                   // 최종 웨이브 라벨

	public UILabel labelGemGet;                      // 획득 젬

	public UILabel labelChampName;					// 챔피언 이름 라벨

	public GameObject goIconChampion;
	public GameObject goIconQuest;
	public GameObject goIconUpgrade;

	public GameObject goPnlChamp;
	public GameObject goPnlQuest;
	public GameObject goPnlUpgrade;

	public GameObject goPnlGetGem;
	public UILabel labelGetGemValue;

	public GameObject goPnlUpgradeAd;
	public UISprite spriteRuneUpgrade;
	public UILocalize localizeRuneUpgrade;

	public GameObject goReview;

	public GameObject goPnlNoUpgrade;

	public List<GameObject> listChampImage;


	/// <summary>
	/// 게임오버 메니저 인스턴스를 반환한다.
	/// </summary>
	/// <returns>The instance.</returns>
	public static OverMNG getInstance()
	{
		// Finds the scene's OverMNG on first use and caches it in the static field. It returns
		// null when none is found.
		if (instance == null)
		{
			instance = FindObjectOfType<OverMNG>();
		}

		return instance;
	}

	/// <summary>
	/// 오버메니저 초기세팅
	/// </summary>
	void Awake(){
		// Requests a 720x1280 full-screen resolution before the UI is filled.
		Screen.SetResolution(720,1280,true);

		// Labels are indexed in step with listGameStat and the four flag lists, so each of those
		// needs at least listStatLabel.Count entries. Example: a stat of 12.5 with
		// listStatDecimal2 and listGameStatBool set shows 12.50%.
		for(int i = 0 ; i< listStatLabel.Count ; i++){
			listStatLabel[i].text = ProgramDataMNG.getInstance().listGameStat[i].ToString("0");
			if(listStatDecimal1[i])
				listStatLabel[i].text = ProgramDataMNG.getInstance().listGameStat[i].ToString("0.0");
			if(listStatDecimal2[i])
				listStatLabel[i].text = ProgramDataMNG.getInstance().listGameStat[i].ToString("0.00");
			if(listStatDecimal3[i])
				listStatLabel[i].text = ProgramDataMNG.getInstance().listGameStat[i].ToString("0.000");
			if(listGameStatBool[i]){
				listStatLabel[i].text += "%";
			}
		}

		// Slots with a positive count turn opaque white and get a label such as X3. Slots with
		// zero keep their Inspector color and label.
		for(int i = 0 ; i < ProgramDataMNG.getInstance().listFinalCount.Count ; i++){
			if(ProgramDataMNG.getInstance().listFinalCount[i] > 0){
				listFinalSlotSprite[i].color = new Color(1f,1f,1f);
				listFinalSlotLabel[i].text = "X"+ProgramDataMNG.getInstance().listFinalCount[i];
			}
		}

		for(int i=0 ; i<ProgramDataMNG.getInstance().listItemFinal.Count ; i++){
			// Null items leave their slot untouched. Otherwise the slot's atlas name is set to
			// tier1 and the item's sprite name is copied.
			if(ProgramDataMNG.getInstance().listItemFinal[i] != null){
				listItemSlotSprite[i].atlas.name = "tier1";
				listItemSlotSprite[i].spriteName = ProgramDataMNG.getInstance().listItemFinal[i].spriteName;
			}
		}

		// nChampSelect indexes listChampImage directly, so it must be within that list's range.
		listChampImage[ProgramDataMNG.getInstance().nChampSelect].SetActive(true);

		setChampName();

		// Only runs past wave 20. bReviewAsk is set before saveData runs below, so later runs skip
		// the prompt while that flag stays true.
		if(ProgramDataMNG.getInstance().nFinalWave > 20 && !ProgramDataMNG.getInstance().bReviewAsk){
			ProgramDataMNG.getInstance().bReviewAsk = true;
			goReview.SetActive(true);
		}
		// Clamps the wave to nLastWave. Example: final wave 57 with nLastWave 50 becomes 50, and
		// that clamped value is both displayed and reported.
		if(ProgramDataMNG.getInstance().nFinalWave > ProgramDataMNG.getInstance().nLastWave){
			ProgramDataMNG.getInstance().nFinalWave = ProgramDataMNG.getInstance().nLastWave;
		}

		labelFinalWave.text = ProgramDataMNG.getInstance().nFinalWave.ToString();
		labelGemGet.text = ProgramDataMNG.getInstance().nGemGet.ToString();
		// The run's gems are added to the diamond total before saving.
		ProgramDataMNG.getInstance().nDiamond += ProgramDataMNG.getInstance().nGemGet;
		ProgramDataMNG.getInstance().saveData();

		GPGMNG.Instance().reportScore(ProgramDataMNG.getInstance().nFinalWave);
		GPGMNG.Instance ().unlockAchievement();
		ThirdPartyAdsMNG.getInstance().InterstitialShow();
	}

	void Update(){
		// The three notice icons are refreshed every frame from the managers' current state.
		goIconChampion.SetActive(ProgramDataMNG.getInstance().isAbleChampBuy());
		goIconQuest.SetActive(QuestMNG.getInstance().isNotice());
		goIconUpgrade.SetActive(RuneUIMNG.getInstance().isNotice());
		updateBackKey();
	}

	void updateBackKey()
	{
		// Each Escape press closes one panel, checked in the order no-upgrade, champion, quest,
		// upgrade, review. Only when none of these is open does it return to Main.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(goPnlNoUpgrade.activeSelf){
				goPnlNoUpgrade.SetActive(false);
				return;
			}
			if(goPnlChamp.activeSelf){
				goPnlChamp.SetActive(false);
				return;
			}
			if(goPnlQuest.activeSelf){
				goPnlQuest.SetActive(false);
				return;
			}
			if(goPnlUpgrade.activeSelf){
				goPnlUpgrade.SetActive(false);
				return;
			}
			if(goReview.activeSelf){
				goReview.SetActive(false);
				return;
			}

			SceneManager.LoadScene("Main");
		}
	}
	

	/// <summary>
	/// Maps nChampSelect 0 to 3 to a localization key and sets both the key and its translated
	/// value on the label's UILocalize. Other values match no branch.
	/// </summary>
	public void setChampName(){
		string name = string.Empty;
		if(ProgramDataMNG.getInstance().nChampSelect == 0){
			name = "teemo";
		}else if(ProgramDataMNG.getInstance().nChampSelect == 1){
			name = "ezreal";
		}else if(ProgramDataMNG.getInstance().nChampSelect == 2){
			name = "heimerdinger";
		}else if(ProgramDataMNG.getInstance().nChampSelect == 3){
			name = "kogmaw";
		}
		this.labelChampName.GetComponent<UILocalize>().key = name;
		this.labelChampName.GetComponent<UILocalize>().value = Localization.Get(name);
	}

	/// <summary>
	/// Shows the gem panel with the given amount; it does not change nDiamond.
	/// </summary>
	public void getGem(int nGem){
		goPnlGetGem.SetActive(true);
		labelGetGemValue.text = nGem.ToString();
	}

	/// <summary>
	/// Collects the indices of runes below level 100, raises one at random by a level and shows it.
	/// At least one rune must be below the cap, or the list is empty when indexed. Example: levels
	/// 100, 40, 100 leave only index 1, which goes to 41. This method does not call saveData.
	/// </summary>
	public void upgradeAd(){

		List<int> listCanUpgrade = new List<int>();
		for(int i = 0 ; i<ProgramDataMNG.getInstance().listRuneLevel.Count ; i++){
			if(ProgramDataMNG.getInstance().listRuneLevel[i] < 100){
				listCanUpgrade.Add(i);
			}
		}
		int nRandomRune = listCanUpgrade[Random.Range(0,listCanUpgrade.Count)];
		Debug.Log(ProgramDataMNG.getInstance().listRuneLevel[nRandomRune]);
		ProgramDataMNG.getInstance().listRuneLevel[nRandomRune]++;
		Debug.Log(ProgramDataMNG.getInstance().listRuneLevel[nRandomRune]);
		setPnlUpgradeAd(nRandomRune);
		goPnlUpgradeAd.SetActive(true);
	}

	 /// <summary>
	 /// Maps a rune index from 0 to 11 to its sprite and localization key. Other indices leave the
	 /// panel unchanged.
	 /// </summary>
	 void setPnlUpgradeAd(int n){
		if(n == 0){
			this.spriteRuneUpgrade.spriteName = "Rune_Attack";
			this.localizeRuneUpgrade.key = "atkRune";
			this.localizeRuneUpgrade.value = Localization.Get("atkRune");
		}else if(n == 1){
			this.spriteRuneUpgrade.spriteName = "Rune_AttackSpeed";
			this.localizeRuneUpgrade.key = "spdRune";
			this.localizeRuneUpgrade.value = Localization.Get("spdRune");
		}else if(n == 2){
			this.spriteRuneUpgrade.spriteName = "Rune_Defnese";
			this.localizeRuneUpgrade.key = "dfsRune";
			this.localizeRuneUpgrade.value = Localization.Get("dfsRune");
		}else if(n == 3){
			this.spriteRuneUpgrade.spriteName = "Rune_CriRate";
			this.localizeRuneUpgrade.key = "criChanceRune";
			this.localizeRuneUpgrade.value = Localization.Get("criChanceRune");
		}else if(n == 4){
			this.spriteRuneUpgrade.spriteName = "Rune_CriDamage";
			this.localizeRuneUpgrade.key = "criDmgRune";
			this.localizeRuneUpgrade.value = Localization.Get("criDmgRune");
		}else if(n == 5){
			this.spriteRuneUpgrade.spriteName = "Rune_Pnentrate";
			this.localizeRuneUpgrade.key = "penetRune";
			this.localizeRuneUpgrade.value = Localization.Get("penetRune");
		}else if(n == 6){
			this.spriteRuneUpgrade.spriteName = "Rune_LifeSteal";
			this.localizeRuneUpgrade.key = "lifeStealRune";
			this.localizeRuneUpgrade.value = Localization.Get("lifeStealRune");
		}else if(n == 7){
			this.spriteRuneUpgrade.spriteName = "Rune_CoolTime";
			this.localizeRuneUpgrade.key = "cooldownRune";
			this.localizeRuneUpgrade.value = Localization.Get("cooldownRune");
		}else if(n == 8){
			this.spriteRuneUpgrade.spriteName = "Rune_HpMax";
			this.localizeRuneUpgrade.key = "hpRune";
			this.localizeRuneUpgrade.value = Localization.Get("hpRune");
		}else if(n == 9){
			this.spriteRuneUpgrade.spriteName = "Rune_MpMax";
			this.localizeRuneUpgrade.key = "mpRune";
			this.localizeRuneUpgrade.value = Localization.Get("mpRune");
		}else if(n == 10){
			this.spriteRuneUpgrade.spriteName = "Rune_HpRegen";
			this.localizeRuneUpgrade.key = "hpRegenRune";
			this.localizeRuneUpgrade.value = Localization.Get("hpRegenRune");
		}else if(n == 11){
			this.spriteRuneUpgrade.spriteName = "Rune_MpRegen";
			this.localizeRuneUpgrade.key = "mpRegenRune";
			this.localizeRuneUpgrade.value = Localization.Get("mpRegenRune");
		}
	}
}
