/*
 * Bottom tab button that switches between two in-game panels: click shows goOpen, hides goClose,
 * gives this button the selected sprite in every state and resets btnOther to the default one.
 */
using UnityEngine;

public class BtnInGame : MonoBehaviour
{
    public BtnType mType;
    public GameObject goClose;
    public GameObject goOpen;
    public GameObject btnOther;

    /// <summary>
    /// Needs goOpen, goClose and btnOther assigned, and both this object and btnOther must carry
    /// UISprite and UIButton; mType is not read here.
    /// </summary>
    public void click()
    {
        goOpen.SetActive(true);
        goClose.SetActive(false);
        gameObject.GetComponent<UISprite>().spriteName = "Btn_Bottom_Selected";
        GetComponent<UISprite>().spriteName = "Btn_Bottom_Selected";
        GetComponent<UIButton>().pressedSprite = "Btn_Bottom_Selected";
        GetComponent<UIButton>().disabledSprite = "Btn_Bottom_Selected";
        GetComponent<UIButton>().hoverSprite = "Btn_Bottom_Selected";
        GetComponent<UIButton>().normalSprite = "Btn_Bottom_Selected";

        btnOther.GetComponent<UISprite>().spriteName = "Btn_Bottom_Default";
        btnOther.GetComponent<UISprite>().spriteName = "Btn_Bottom_Default";
        btnOther.GetComponent<UIButton>().pressedSprite = "Btn_Bottom_Default";
        btnOther.GetComponent<UIButton>().disabledSprite = "Btn_Bottom_Default";
        btnOther.GetComponent<UIButton>().hoverSprite = "Btn_Bottom_Default";
        btnOther.GetComponent<UIButton>().normalSprite = "Btn_Bottom_Default";
    }

    /// <summary>
    /// Marks which of the two tabs a button is; click does not read it.
    /// </summary>
    public enum BtnType
    {
        Combination,
        Upgrade,
    }
}
