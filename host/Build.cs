// Small helpers the scene builders use in place of Unity's scene files: an object, a label, a
// sprite, a panel, a button wired to a handler, a prefab under the kept inactive root.
using UnityEngine;

public static class Build
{
    public static GameObject obj(string strName, GameObject goParent = null, bool bActive = true)
    {
        GameObject go = new GameObject(strName);
        if (goParent != null)
        {
            go.transform.SetParent(goParent.transform, false);
        }
        go.SetActive(bActive);
        return go;
    }

    /// <summary>An object holding one component of type T.</summary>
    public static T add<T>(string strName, GameObject goParent = null, bool bActive = true) where T : Component
    {
        return obj(strName, goParent, bActive).AddComponent<T>();
    }

    public static GameObject panel(string strName, GameObject goParent, bool bActive = false)
    {
        return obj(strName, goParent, bActive);
    }

    public static UILabel label(string strName, GameObject goParent, string strText = "")
    {
        UILabel label = add<UILabel>(strName, goParent);
        label.text = strText;
        return label;
    }

    /// <summary>A label whose text is the localized key.</summary>
    public static UILabel localized(string strName, GameObject goParent, string strKey)
    {
        UILabel label = Build.label(strName, goParent, Localization.Get(strKey));
        label.gameObject.AddComponent<UILocalize>().key = strKey;
        return label;
    }

    public static UISprite sprite(string strName, GameObject goParent, string strSprite = "")
    {
        UISprite sprite = add<UISprite>(strName, goParent);
        sprite.spriteName = strSprite;
        return sprite;
    }

    /// <summary>A tappable object with T on it, for handlers named OnClick or OnMouseDown.</summary>
    public static T tappable<T>(string strName, GameObject goParent, bool bActive = true) where T : Component
    {
        GameObject go = obj(strName, goParent, bActive);
        go.AddComponent<BoxCollider>();
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A sprite button whose onClick runs target.strMethod(args...); target may sit on the button.
    /// </summary>
    public static UIButton button(string strName, GameObject goParent, MonoBehaviour target, string strMethod, params object[] args)
    {
        UIButton button = buttonOnly(strName, goParent);
        button.onClick.Add(new EventDelegate(target, strMethod, args));
        return button;
    }

    /// <summary>A button running a handler T put on the button itself.</summary>
    public static T button<T>(string strName, GameObject goParent, string strMethod, params object[] args) where T : MonoBehaviour
    {
        UIButton button = buttonOnly(strName, goParent);
        T target = button.gameObject.AddComponent<T>();
        button.onClick.Add(new EventDelegate(target, strMethod, args));
        return target;
    }

    static UIButton buttonOnly(string strName, GameObject goParent)
    {
        GameObject go = obj(strName, goParent);
        go.AddComponent<BoxCollider>();
        go.AddComponent<UISprite>().spriteName = "Btn_Basic_Default";
        UIButton button = go.AddComponent<UIButton>();
        button.tweenTarget = go;
        button.normalSprite = "Btn_Basic_Default";
        return button;
    }

    /// <summary>An object under the kept inactive prefab root.</summary>
    public static GameObject prefab(string strName)
    {
        GameObject go = new GameObject(strName);
        go.transform.SetParent(Player.prefabRoot, false);
        return go;
    }
}
