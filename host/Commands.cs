// The host's typed commands: the player's input as the game receives it, and the screen as text.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Commands
{
    /// <summary>
    /// Every command that touches the game advances one frame of 1/30 s, and wait counts its frames
    /// in this unit.
    /// </summary>
    public const float fFrame = 1f / 30f;

    /// <summary>
    /// Runs one command line and returns what it prints: tap, drag, send, key, wait, show, scene,
    /// quit.
    /// </summary>
    public static string run(string strLine)
    {
        // RemoveEmptyEntries lets extra spaces between words pass. A blank line returns "" without
        // running a frame.
        string[] arrWord = strLine.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (arrWord.Length == 0)
        {
            return "";
        }
        try
        {
            switch (arrWord[0])
            {
                case "tap":
                    // A missing name throws IndexOutOfRangeException, which is reported as
                    // "missing argument". An unknown name throws ArgumentException from find.
                    return tap(find(arrWord[1]));
                case "drag":
                    return drag(find(arrWord[1]), find(arrWord[2]));
                case "send":
                    // The words from the fourth onward become the message argument, for example
                    // "send Btn Move 1 2 3" sends a Vector3.
                    find(arrWord[1]).SendMessage(arrWord[2], argument(arrWord, 3));
                    Player.frame(fFrame);
                    return "";
                // Only "escape" is accepted. Any other key falls through to "unknown command key".
                case "key" when arrWord[1] == "escape":
                    Player.pressKey(KeyCode.Escape);
                    Player.frame(fFrame);
                    return "";
                case "wait":
                    // The number is read with the invariant culture, so "2.5" must use a dot.
                    wait(float.Parse(arrWord[1], CultureInfo.InvariantCulture));
                    return "";
                case "show":
                    // Without a name, the whole scene is printed.
                    return show(arrWord.Length > 1 ? find(arrWord[1]) : null);
                case "scene":
                    SceneManager.LoadScene(int.Parse(arrWord[1]));
                    Player.frame(fFrame);
                    return "";
                case "quit":
                    Application.Quit();
                    return "";
            }
            return "unknown command " + arrWord[0];
        }
        catch (IndexOutOfRangeException)
        {
            // This catches any command that indexes past its last word.
            return "missing argument: " + strLine;
        }
        catch (ArgumentException e)
        {
            // This returns find's "no active object" message as the command's output.
            return e.Message;
        }
    }

    public static void wait(float fSeconds)
    {
        // One second gives 30 frames. A value like 0.01 rounds to 0 frames, and Max lifts it to 1,
        // so wait always runs at least one frame.
        int nFrames = Math.Max(1, (int)Math.Round(fSeconds / fFrame));
        // The loop stops early once Player.bQuit is set, for example after a quit handler runs.
        for (int i = 0; i < nFrames && !Player.bQuit; i++)
        {
            Player.frame(fFrame);
        }
    }

    /// <summary>An active object by name or path Parent/Child.</summary>
    public static GameObject find(string strName)
    {
        // GameObject.Find only sees active objects, so anything hidden cannot be tapped, dragged,
        // sent or shown by name.
        GameObject go = GameObject.Find(strName);
        if (go == null)
        {
            throw new ArgumentException("no active object " + strName);
        }
        return go;
    }

    static bool blocked(GameObject go)
    {
        Collider coll = go.GetComponent<Collider>();
        Collider2D coll2D = go.GetComponent<Collider2D>();
        // An object with no collider at all counts as not blocked; only a switched-off 3D or 2D
        // collider blocks it.
        return (coll != null && !coll.enabled) || (coll2D != null && !coll2D.enabled);
    }

    static string tap(GameObject go)
    {
        if (blocked(go))
        {
            return go.name + " is disabled";
        }
        // The order is press, release, then click. Handlers that react to OnPress see it before
        // OnClick.
        go.SendMessage("OnPress", true);
        go.SendMessage("OnPress", false);
        go.SendMessage("OnClick");
        if (go.GetComponent<Collider2D>() != null)
        {
            go.SendMessage("OnMouseDown");
        }
        Player.frame(fFrame);
        return "";
    }

    static string drag(GameObject go, GameObject goTarget)
    {
        if (blocked(go))
        {
            return go.name + " is disabled";
        }
        go.SendMessage("OnPress", true);
        // The drop reaches the target while the source is still pressed, and the source is
        // released afterwards.
        goTarget.SendMessage("OnDrop", go);
        go.SendMessage("OnPress", false);
        Player.frame(fFrame);
        return "";
    }

    static object argument(string[] arrWord, int nFirst)
    {
        if (arrWord.Length <= nFirst)
        {
            return null;
        }
        // Exactly three words after the method name become a Vector3. Any other count uses only
        // the first of those words.
        if (arrWord.Length == nFirst + 3)
        {
            return new Vector3(float.Parse(arrWord[nFirst], CultureInfo.InvariantCulture), float.Parse(arrWord[nFirst + 1], CultureInfo.InvariantCulture), float.Parse(arrWord[nFirst + 2], CultureInfo.InvariantCulture));
        }
        int nValue;
        float fValue;
        // int is tried before float, so "3" arrives as an int, "3.5" as a float, and anything else
        // as the raw string.
        if (int.TryParse(arrWord[nFirst], out nValue))
        {
            return nValue;
        }
        if (float.TryParse(arrWord[nFirst], NumberStyles.Float, CultureInfo.InvariantCulture, out fValue))
        {
            return fValue;
        }
        return arrWord[nFirst];
    }

    /// <summary>
    /// The active objects under go (or the whole scene) with their label texts, sprite names and
    /// button states, one object a line.
    /// </summary>
    public static string show(GameObject go)
    {
        StringBuilder sb = new StringBuilder();
        if (go != null)
        {
            show(go, 0, sb);
        }
        else
        {
            sb.Append("Scene ").Append(SceneManager.GetActiveScene().name).Append('\n');
            foreach (GameObject goRoot in Player.roots())
            {
                show(goRoot, 0, sb);
            }
        }
        // Each object ends its line with '\n', so only the trailing newline is trimmed.
        return sb.ToString().TrimEnd('\n');
    }

    static void show(GameObject go, int nDepth, StringBuilder sb)
    {
        // An inactive object is skipped together with all its children, so hidden panels do not
        // appear.
        if (!go.activeInHierarchy)
        {
            return;
        }
        sb.Append(' ', nDepth * 2).Append(go.name);
        UILabel label = go.GetComponent<UILabel>();
        if (label != null)
        {
            // Newlines in a label are escaped so that each object stays on one line.
            sb.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
        }
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
        {
            sb.Append(" [").Append(sprite.spriteName).Append(']');
        }
        UIButton button = go.GetComponent<UIButton>();
        // A button counts as disabled when isEnabled is false or when its state is Disabled.
        if (button != null && (!button.isEnabled || button.state == UIButtonColor.State.Disabled))
        {
            sb.Append(" (disabled)");
        }
        sb.Append('\n');
        for (int i = 0; i < go.transform.childCount; i++)
        {
            show(go.transform.GetChild(i).gameObject, nDepth + 1, sb);
        }
    }
}
