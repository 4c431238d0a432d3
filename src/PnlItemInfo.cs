/*
 * Item detail panel: setItem fills the sprite, the localized name and tier, and a colored type
 * label, then stacks only the nonzero stat rows downward. It then refreshes the back and combine
 * buttons, both shortcut lists and the sell button. listSelectHistory records earlier items so
 * moveBack can step back through them, and closePnl clears both selection and history. Recipes
 * come from CombinationMNG and placed items from GameMNG.listPlace.
 */
using UnityEngine;
using System.Collections.Generic;

public class PnlItemInfo : MonoBehaviour
{
    /// <summary>
    /// Shortcuts to items this one is an ingredient of, filled in order by setListMakeShortcut.
    /// </summary>
    public List<ItemInfoShortcut> listMakeShortcut;
    /// <summary>
    /// Shortcuts to this item's recipe ingredients, one per slot; setBtnAble assumes at least three
    /// entries.
    /// </summary>
    public List<ItemInfoShortcut> listMadeShortcut;
    /// <summary>
    /// Stack of previously shown items; its last entry is where moveBack returns to.
    /// </summary>
    public List<Item> listSelectHistory = new List<Item>();

    public UISprite spriteItem;
    public UILabel labelName;
    public UILabel labelTier;
    public UILabel labelType;

    public UILabel labelAttack;
    public UILabel labelAttackSpeed;
    public UILabel labelDefence;
    public UILabel labelCriticalRate;
    public UILabel labelCriticalDamage;
    public UILabel labelPenetrate;
    public UILabel labelVampiric;
    public UILabel labelSkillCooldown;
    public UILabel labelHP;
    public UILabel labelMP;
    public UILabel labelHpRegen;
    public UILabel labelMpRegen;
    public UILabel labelBossDamage;
    public UILabel labelSlow;
    public UILabel labelAdditionalAttack;
    public UILabel labelSplash;
    public UILabel labelReflect;
    public UILabel labelDeath;
    public UILabel labelNoDamage;
    public UILabel labelCriticalMpRegen;
    public UILabel labelDotDamage;

    /// <summary>
    /// Stat rows that are hidden when their value is zero and otherwise repositioned by
    /// setStatInfo.
    /// </summary>
    public GameObject goAttack;
    public GameObject goAttackSpeed;
    public GameObject goDefence;
    public GameObject goCriticalRate;
    public GameObject goCriticalDamage;
    public GameObject goPenetrate;
    public GameObject goVampiric;
    public GameObject goSkillCooldown;
    public GameObject goHP;
    public GameObject goMP;
    public GameObject goHpRegen;
    public GameObject goMpRegen;
    public GameObject goBossDamage;
    public GameObject goSlow;
    public GameObject goAdditionalAttack;
    public GameObject goSplash;
    public GameObject goReflect;
    public GameObject goDeath;
    public GameObject goNoDamage;
    public GameObject goCriticalMpRegen;
    public GameObject goDotDamage;

    public UIButton btnCombine;
    public UIButton btnBack;
    public Item itemSelect;
    public BtnSellItem btnSell;

    /// <summary>
    /// Shows the base price from setItem, which setBtnSell overwrites with the sell value when a
    /// copy is placed.
    /// </summary>
    public UILabel labelPrice;
    public BtnMakeCombination btnCombineBottom;

    /// <summary>
    /// With bBack, the last history entry, which is the item being returned to, is popped;
    /// otherwise the previous item is pushed unless it is null or the same item, so reselecting
    /// adds no duplicate. A null item only clears the selection and leaves the displayed contents
    /// unchanged.
    /// </summary>
    public void setItem(Item item, bool bBack = false)
    {
        if (bBack)
        {
            // Assumes non-empty history; moveBack checks this before calling.
            listSelectHistory.RemoveAt(listSelectHistory.Count - 1);
        }
        else if(itemSelect != null && !bBack && itemSelect != item)
        {
            listSelectHistory.Add(itemSelect);
        }
        
        itemSelect = item;
        if (item == null)
        {
            return;
        }

        spriteItem.spriteName = item.spriteName;
        // The sprite name also serves as the localization key for the item name.
        labelName.GetComponent<UILocalize>().key = item.spriteName;
        labelName.GetComponent<UILocalize>().value = Localization.Get(item.spriteName);
        
        labelTier.GetComponent<UILocalize>().key = item.getTierText();
        labelTier.GetComponent<UILocalize>().value = Localization.Get(item.getTierText());

        // Each upgrade type sets its own localized label and color; any other type keeps the
        // previous label.
        if (item.mType == BtnUpgrade.TypeUpgrade.AttackType)
        {
            labelType.GetComponent<UILocalize>().key = "atkType";
            labelType.GetComponent<UILocalize>().value = Localization.Get("atkType");
            labelType.color = new Color(255 / 255f, 48 / 255f, 47 / 255f);
        }
        else if (item.mType == BtnUpgrade.TypeUpgrade.CriType)
        {
            labelType.GetComponent<UILocalize>().key = "criType";
            labelType.GetComponent<UILocalize>().value = Localization.Get("criType");
            labelType.color = new Color(252 / 255f, 240 / 255f, 2 / 255f);
        }
        else if (item.mType == BtnUpgrade.TypeUpgrade.SpeedType)
        {
            labelType.GetComponent<UILocalize>().key = "spdType";
            labelType.GetComponent<UILocalize>().value = Localization.Get("spdType");
            labelType.color = new Color(0 / 255f, 173 / 255f, 239 / 255f);
        }
        else if (item.mType == BtnUpgrade.TypeUpgrade.UtilType)
        {
            labelType.GetComponent<UILocalize>().key = "utlType";
            labelType.GetComponent<UILocalize>().value = Localization.Get("utlType");
            labelType.color = new Color(31 / 255f, 240 / 255f, 104 / 255f);
        }
        else if (item.mType == BtnUpgrade.TypeUpgrade.DefType)
        {
            labelType.GetComponent<UILocalize>().key = "dfsType";
            labelType.GetComponent<UILocalize>().value = Localization.Get("dfsType");
            labelType.color = new Color(229 / 255f, 40 / 255f, 249 / 255f);
        }

        // fY is the local y of the next visible row; each shown row moves it down by 38.6, so if
        // only attack and defence are nonzero they sit at 0 and -38.6, and hidden rows take no
        // space.
        float fY = 0;

        // Shown attack includes the upgrade bonus.
        if (setStatInfo(goAttack, labelAttack, item.nAttack + item.getUpgradeAttack(), false, fY))
        {
            fY -= 38.6f;
        }

        // Multiplied by 0.01 and printed with three decimals in setStatInfo: 150 shows as +1.500.
        if (setStatInfo(goAttackSpeed, labelAttackSpeed, item.fAttackSpeed * 0.01f, false, fY))
        {
            fY -= 38.6f;
        }

        // The bool adds a trailing percent sign, so defence reads like +5%.
        if (setStatInfo(goDefence, labelDefence, item.fDefence, true, fY))
        {
            fY -= 38.6f;
        }

        if (setStatInfo(goCriticalRate, labelCriticalRate, item.fCriticalRate, true, fY))
        {
            fY -= 38.6f;
        }

        if (setStatInfo(goCriticalDamage, labelCriticalDamage, item.fCriticalDamage, true, fY))
        {
            fY -= 38.6f;
        }

        if (setStatInfo(goPenetrate, labelPenetrate, item.fPenetrate, true, fY))
        {
            fY -= 38.6f;
        }

        if (setStatInfo(goVampiric, labelVampiric, item.fVampiric, false, fY))
        {
            fY -= 38.6f;
        }

        if (setStatInfo(goSkillCooldown, labelSkillCooldown, item.fSkillCooldown, true, fY))
        {
            fY -= 38.6f;
        }

        if (setStatInfo(goHP, labelHP, item.fHP, false, fY))
        {
            fY -= 38.6f;
        }


        if (setStatInfo(goMP, labelMP, item.fMP, false, fY))
        {
            fY -= 38.6f;
        }
        
        if (setStatInfo(goHpRegen, labelHpRegen, item.fHpRegen, false, fY))
        {
            fY -= 38.6f;
        }

        if (setStatInfo(goMpRegen, labelMpRegen, item.fMpRegen, false, fY))
        {
            fY -= 38.6f;
        }

        if (setStatInfo(goBossDamage, labelBossDamage, item.fBossDamage, true, fY))
        {
            fY -= 38.6f;
        }

        if (setStatInfo(goSlow, labelSlow, item.fSlow, true, fY))
        {
            fY -= 38.6f;
        }

        // This row shows fAdditionalFiveSeconds.
        if (setStatInfo(goAdditionalAttack, labelAdditionalAttack, item.fAdditionalFiveSeconds, true, fY))
        {
            fY -= 38.6f;
        }

        if (setStatInfo(goSplash, labelSplash, item.fSplash, true, fY))
        {
            fY -= 38.6f;
        }

        if (setStatInfo(goReflect, labelReflect, item.fReflect, true, fY))
        {
            fY -= 38.6f;
        }

        if (setStatInfo(goDeath, labelDeath, item.fDeath, true, fY))
        {
            fY -= 38.6f;
        }

        if (setStatInfo(goNoDamage, labelNoDamage, item.fNoDamage, true, fY))
        {
            fY -= 38.6f;
        }

        if (setStatInfo(goCriticalMpRegen, labelCriticalMpRegen, item.fCriticalMpRegen, false, fY))
        {
            fY -= 38.6f;
        }

        if (setStatInfo(goDotDamage, labelDotDamage, item.fDotDamage, true, fY))
        {
            fY -= 38.6f;
        }


        labelPrice.text = item.nPrice + "";

        // setBtnAble reads the history as updated above, and setBtnSell runs last so its sell
        // price replaces the base price.
        setBtnAble();
        setListMakeShortcut();
        setListMadeShortcut();
        setBtnSell();
    }

    /// <summary>
    /// Hides the row and returns false for an exact zero; otherwise it shows a plus sign, the value
    /// and an optional percent sign, places the row at y = fY and returns true so the caller
    /// advances fY.
    /// </summary>
    private bool setStatInfo(GameObject goStat, UILabel labelValue, float fValue, bool bPercent, float fY)
    {
        if (fValue == 0)
        {
            goStat.SetActive(false);
            return false;
        }
        else
        {
            goStat.SetActive(true);
            // Only attack speed gets a fixed three-decimal format; other values use default float
            // formatting.
            if (goStat == goAttackSpeed)
            {
                labelValue.text = "+" + fValue.ToString("0.000");
            }
            else
            {
                labelValue.text = "+" + fValue;
            }
            if (bPercent)
            {
                labelValue.text += "%";
            }
            goStat.transform.localPosition = new Vector3(0, fY, 0);
            return true;
        }
    }

    /// <summary>
    /// Clears every shortcut, then puts the result of each combination that uses this item's origin
    /// into the next shortcut; the break counts a recipe that uses the item twice only once.
    /// listMakeShortcut needs at least as many entries as there are matching recipes.
    /// </summary>
    private void setListMakeShortcut()
    {
        for (int i = 0; i < listMakeShortcut.Count; i++)
        {
            listMakeShortcut[i].setItem(null);
        }

        int nOrgIndex = 0;
        for (int i = 0; i < CombinationMNG.getInstance().listCombination.Count; i++)
        {
            for (int j = 0; j < CombinationMNG.getInstance().listCombination[i].listItem.Count; j++)
            {
                if (CombinationMNG.getInstance().listCombination[i].listItem[j].itemOrg == itemSelect.itemOrg)
                {
                    listMakeShortcut[nOrgIndex].setItem(CombinationMNG.getInstance().listCombination[i].itemDone);
                    nOrgIndex++;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Clears the ingredient shortcuts, then fills slot j with ingredient j of each combination
    /// producing this item's origin; if several match, later ones overwrite earlier slots. Needs as
    /// many shortcuts as ingredients.
    /// </summary>
    private void setListMadeShortcut()
    {
        for (int i = 0; i < listMadeShortcut.Count; i++)
        {
            listMadeShortcut[i].setItem(null, true);
        }

        for (int i = 0; i < CombinationMNG.getInstance().listCombination.Count; i++)
        {
            if (CombinationMNG.getInstance().listCombination[i].itemDone.itemOrg == itemSelect.itemOrg)
            {
                for (int j = 0; j < CombinationMNG.getInstance().listCombination[i].listItem.Count; j++)
                {
                    listMadeShortcut[j].setItem(CombinationMNG.getInstance().listCombination[i].listItem[j], true);
                }
            }
        }
    }

    /// <summary>
    /// Enables selling when a placed slot holds an item of the same origin, and labels it with 70%
    /// of that item's price, matching BtnSellItem's credit: price 25 shows 17. Empty slots are
    /// skipped. Otherwise bSellable is cleared and the button disabled, so a click only plays the
    /// disabled sound.
    /// </summary>
    private void setBtnSell()
    {
        for(int i = 0; i < GameMNG.getInstance().listPlace.Count; i++)
        {
            if (GameMNG.getInstance().listPlace[i].getItem() == null)
            {
                continue;
            }

            if (GameMNG.getInstance().listPlace[i].getItem().itemOrg == itemSelect.itemOrg)
            {
                btnSell.bSellable = true;
                btnSell.itemSelect = itemSelect;
                btnSell.GetComponent<UIButton>().isEnabled = true;
                labelPrice.text = (7 * GameMNG.getInstance().listPlace[i].getItem().nPrice / 10) + "";
                
                return;
            }
        }

        btnSell.bSellable = false;
        btnSell.GetComponent<UIButton>().isEnabled = false;
    }

    /// <summary>
    /// Clearing itemSelect keeps the next setItem from pushing the old item into the new empty
    /// history.
    /// </summary>
    public void closePnl()
    {
        itemSelect = null;
        listSelectHistory = new List<Item>();
        GameMNG.getInstance().pnlMNG.closePnl(gameObject);
    }

    /// <summary>
    /// Shows the last history entry with bBack, and setItem then pops it: with history [A, B] and C
    /// shown, it returns to B and leaves [A].
    /// </summary>
    public void moveBack()
    {
        int nIndex = listSelectHistory.Count;
        if(nIndex > 0)
        {
            setItem(listSelectHistory[nIndex - 1], true);
        }        
    }

    /// <summary>
    /// Back is enabled only when history exists; combine follows isCombinable. Each recipe
    /// ingredient gets an exclamation mark if a placed item of its origin exists that no earlier
    /// ingredient has claimed, so a recipe needing two of one kind with only one placed marks just
    /// the first.
    /// </summary>
    private void setBtnAble()
    {
        if (listSelectHistory.Count > 0)
        {
            btnBack.isEnabled = true;
        }
        else
        {
            btnBack.isEnabled = false;
        }

        if (CombinationMNG.getInstance().isCombinable(itemSelect.itemOrg))
        {
            btnCombine.isEnabled = true;
        }
        else
        {
            btnCombine.isEnabled = false;
        }

        // Fixed indices 0 to 2, so listMadeShortcut needs at least three entries; the marks stay
        // cleared when the item has no combination.
        listMadeShortcut[0].goExclamation.SetActive(false);
        listMadeShortcut[1].goExclamation.SetActive(false);
        listMadeShortcut[2].goExclamation.SetActive(false);

        Combination comb = CombinationMNG.getInstance().getCombination(itemSelect.itemOrg);
        if (comb == null)
        {
            return;
        }

        List<Item> listChosen = new List<Item>();
        for(int i = 0; i < comb.listItem.Count; i++)
        {
            bool bEnable = false;
            for (int j = 0; j < GameMNG.getInstance().listPlace.Count; j++)
            {
                if (GameMNG.getInstance().listPlace[j].mItem != null && comb.listItem[i].itemOrg == GameMNG.getInstance().listPlace[j].mItem.itemOrg)
                {
                    bool bAlreadyChosen = false;
                    // Compares instances so one placed item cannot satisfy two ingredient slots.
                    for (int k = 0; k < listChosen.Count; k++)
                    {
                        if (GameMNG.getInstance().listPlace[j].mItem == listChosen[k])
                        {
                            bAlreadyChosen = true;
                        }
                    }

                    if (!bAlreadyChosen)
                    {
                        listChosen.Add(GameMNG.getInstance().listPlace[j].mItem);
                        bEnable = true;
                        break;
                    }
                }
            }
            if (bEnable)
            {
                listMadeShortcut[i].goExclamation.SetActive(true);
            }
            else
            {
                listMadeShortcut[i].goExclamation.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Makes this item's combination through GameMNG, then clears the bottom combination button;
    /// this panel is not refreshed here.
    /// </summary>
    public void doCombine()
    {
        GameMNG.getInstance().makeCombination(CombinationMNG.getInstance().getCombination(itemSelect.itemOrg));
        btnCombineBottom.clear();
    }
}
