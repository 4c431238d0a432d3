// Stands in for NGUI's UIButton: state colours and sprites, and the onClick list run when tapped.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    [SerializeField] private string mNormalSprite = "";
    [SerializeField] private string mHoverSprite = "";
    [SerializeField] private string mPressedSprite = "";
    [SerializeField] private string mDisabledSprite = "";

    // Run in order by OnClick while the button is enabled.
    public List<EventDelegate> onClick = new List<EventDelegate>();

    // While held: the state to go back to on release.
    [SerializeField] private bool mHeld;
    [SerializeField] private State mStateBeforePress;

    public string normalSprite
    {
        get { return mNormalSprite; }
        set { mNormalSprite = value; RefreshSprite(State.Normal); }
    }

    public string hoverSprite
    {
        get { return mHoverSprite; }
        set { mHoverSprite = value; RefreshSprite(State.Hover); }
    }

    public string pressedSprite
    {
        get { return mPressedSprite; }
        set { mPressedSprite = value; RefreshSprite(State.Pressed); }
    }

    public string disabledSprite
    {
        get { return mDisabledSprite; }
        set { mDisabledSprite = value; RefreshSprite(State.Disabled); }
    }

    // Enabled means the component is enabled and the object's collider, if any, is on. Setting it
    // switches the collider (the component when there is none) and shows Normal or Disabled.
    public bool isEnabled
    {
        get
        {
            if (!enabled)
            {
                return false;
            }
            Collider c = GetComponent<Collider>();
            return c == null || c.enabled;
        }
        set
        {
            Collider c = GetComponent<Collider>();
            if (c != null)
            {
                c.enabled = value;
            }
            else
            {
                enabled = value;
            }
            SetState(value ? State.Normal : State.Disabled, true);
        }
    }

    private void Awake()
    {
        Init();
        // A clone made while the original was held starts released.
        if (mHeld)
        {
            mHeld = false;
            SetState(mStateBeforePress, true);
        }
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            if (!isEnabled || mHeld)
            {
                return;
            }
            mHeld = true;
            mStateBeforePress = mState;
            SetState(State.Pressed, true);
        }
        else if (mHeld)
        {
            mHeld = false;
            SetState(mStateBeforePress, true);
        }
    }

    private void OnClick()
    {
        if (isEnabled)
        {
            EventDelegate.Execute(onClick);
        }
    }

    // First use: the sprite shown becomes the normal sprite unless one is set.
    protected override void OnInit()
    {
        UISprite sprite = tweenTarget.GetComponent<UISprite>();
        if (string.IsNullOrEmpty(mNormalSprite) && sprite != null)
        {
            mNormalSprite = sprite.spriteName;
        }
    }

    protected override void ApplyState()
    {
        base.ApplyState();
        ApplySprite();
    }

    // The target sprite shows the sprite of the state, or the normal sprite when the state has
    // none; with no names at all the sprite is left as it is.
    private void ApplySprite()
    {
        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        UISprite sprite = target.GetComponent<UISprite>();
        if (sprite == null)
        {
            return;
        }
        string shown = SpriteOf(mState);
        if (string.IsNullOrEmpty(shown))
        {
            shown = mNormalSprite;
        }
        if (!string.IsNullOrEmpty(shown))
        {
            sprite.spriteName = shown;
        }
    }

    private string SpriteOf(State s)
    {
        if (s == State.Hover)
        {
            return mHoverSprite;
        }
        if (s == State.Pressed)
        {
            return mPressedSprite;
        }
        if (s == State.Disabled)
        {
            return mDisabledSprite;
        }
        return mNormalSprite;
    }

    // A new name shows at once when it is the current state's sprite (or the normal one standing
    // in for it).
    private void RefreshSprite(State changed)
    {
        if (mState == changed || (changed == State.Normal && string.IsNullOrEmpty(SpriteOf(mState))))
        {
            ApplySprite();
        }
    }
}
