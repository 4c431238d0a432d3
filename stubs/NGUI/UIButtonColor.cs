// Stands in for NGUI's UIButtonColor: a button state and the colour each state gives its widget.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    // The object whose widget takes the state colours; this object when left empty.
    public GameObject tweenTarget;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    [SerializeField] protected Color mDefaultColor = Color.white;
    [SerializeField] protected State mState = State.Normal;
    [SerializeField] protected bool mInitDone;

    // The Normal colour; taken from the widget the first time the button is used.
    public Color defaultColor
    {
        get
        {
            Init();
            return mDefaultColor;
        }
        set
        {
            Init();
            mDefaultColor = value;
            if (mState == State.Normal)
            {
                ApplyState();
            }
        }
    }

    public State state
    {
        get { return mState; }
        set { SetState(value, true); }
    }

    // Changes are instant here; there is no colour tweening.
    public void SetState(State state, bool instant)
    {
        Init();
        mState = state;
        ApplyState();
    }

    // First use: the widget's colour becomes the Normal colour.
    protected void Init()
    {
        if (mInitDone)
        {
            return;
        }
        mInitDone = true;
        if (tweenTarget == null)
        {
            tweenTarget = gameObject;
        }
        UIWidget w = tweenTarget.GetComponent<UIWidget>();
        if (w != null)
        {
            mDefaultColor = w.color;
        }
        OnInit();
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void ApplyState()
    {
        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        UIWidget w = target.GetComponent<UIWidget>();
        if (w != null)
        {
            w.color = StateColor(mState);
        }
    }

    protected Color StateColor(State s)
    {
        if (s == State.Hover)
        {
            return hover;
        }
        if (s == State.Pressed)
        {
            return pressed;
        }
        if (s == State.Disabled)
        {
            return disabledColor;
        }
        return mDefaultColor;
    }
}
