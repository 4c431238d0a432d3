// Stands in for NGUI's UISprite: a widget drawing a named sprite of an atlas (names only here).
using UnityEngine;

public class UISprite : UIWidget
{
    [SerializeField] private UIAtlas mAtlas;
    [SerializeField] private string mSpriteName = "";
    [SerializeField] private float mFillAmount = 1f;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }

    // The filled part, 0 to 1 (hp bars, cooldown shades).
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }
}
