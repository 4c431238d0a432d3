/*
 * Tier tab button for the item dictionary: a click asks pnlDic to select nTier, and the panel then
 * calls active or deactive on every tab to swap its look.
 */
using UnityEngine;

public class BtnDictionaryTier : MonoBehaviour
{
    public PnlItemDic pnlDic;
    public int nTier;

    /// <summary>
    /// Sets the sprite and all four UIButton state sprites to one name, so every button state shows
    /// the same look.
    /// </summary>
    public void deactive()
    {
        GetComponent<UISprite>().spriteName = "Btn_Basic_Default";
        GetComponent<UIButton>().pressedSprite = "Btn_Basic_Default";
        GetComponent<UIButton>().disabledSprite = "Btn_Basic_Default";
        GetComponent<UIButton>().hoverSprite = "Btn_Basic_Default";
        GetComponent<UIButton>().normalSprite = "Btn_Basic_Default";
    }

    public void active()
    {
        GetComponent<UISprite>().spriteName = "Btn_Basic_Selected";
        GetComponent<UIButton>().pressedSprite = "Btn_Basic_Selected";
        GetComponent<UIButton>().disabledSprite = "Btn_Basic_Selected";
        GetComponent<UIButton>().hoverSprite = "Btn_Basic_Selected";
        GetComponent<UIButton>().normalSprite = "Btn_Basic_Selected";
    }

    private void OnClick()
    {
        pnlDic.selectTier(nTier);
    }

}
