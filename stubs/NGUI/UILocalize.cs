// Stands in for NGUI's UILocalize: keeps its label's text to the localized text of a key.
using System.Collections.Generic;
using UnityEngine;

public class UILocalize : MonoBehaviour
{
    public string key;

    private bool mStarted;

    // The enabled ones, relocalized when Localization.language changes.
    private static readonly List<UILocalize> mLive = new List<UILocalize>();

    // Sets the label's text directly (callers pass Localization.Get(key)).
    public string value
    {
        set
        {
            UILabel label = GetComponent<UILabel>();
            if (label != null)
            {
                label.text = value;
            }
        }
    }

    private void OnEnable()
    {
        if (!mLive.Contains(this))
        {
            mLive.Add(this);
        }
        if (mStarted)
        {
            Localize();
        }
    }

    private void OnDisable()
    {
        mLive.Remove(this);
    }

    private void Start()
    {
        mStarted = true;
        Localize();
    }

    // An empty key leaves the label as it is.
    private void Localize()
    {
        if (!string.IsNullOrEmpty(key))
        {
            value = Localization.Get(key);
        }
    }

    internal static void LocalizeAll()
    {
        mLive.RemoveAll(l => l == null);
        foreach (UILocalize l in mLive.ToArray())
        {
            if (l.mStarted && l.enabled && l.gameObject.activeInHierarchy)
            {
                l.Localize();
            }
        }
    }
}
