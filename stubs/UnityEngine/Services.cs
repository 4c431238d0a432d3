// Stands in for the Unity engine's services: Time, Random, PlayerPrefs (kept in a file), Debug,
// Screen, Application, Input and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeSinceLevelLoad;

        internal static void reset()
        {
            deltaTime = 0f;
            time = 0f;
            timeSinceLevelLoad = 0f;
        }
    }

    public static class Random
    {
        static System.Random mRandom = new System.Random();

        public static void InitState(int nSeed)
        {
            mRandom = new System.Random(nSeed);
        }

        /// <summary>An int from nMin up to nMax, exclusive.</summary>
        public static int Range(int nMin, int nMax)
        {
            return nMax <= nMin ? nMin : mRandom.Next(nMin, nMax);
        }
    }

    /// <summary>
    /// Settings kept in PlayerPrefs.txt under Application.persistentDataPath, one
    /// "type key value" line each, written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> dicValue;

        static string strFile
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        internal static void reload()
        {
            dicValue = null;
        }

        static Dictionary<string, string> values
        {
            get
            {
                if (dicValue == null)
                {
                    dicValue = new Dictionary<string, string>();
                    if (File.Exists(strFile))
                    {
                        foreach (string strLine in File.ReadAllLines(strFile))
                        {
                            int nTab = strLine.IndexOf('\t');
                            if (nTab > 0)
                            {
                                dicValue[unescape(strLine.Substring(0, nTab))] = unescape(strLine.Substring(nTab + 1));
                            }
                        }
                    }
                }
                return dicValue;
            }
        }

        static string escape(string str)
        {
            return str.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string unescape(string str)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] == '\\' && i + 1 < str.Length)
                {
                    i++;
                    sb.Append(str[i] == 't' ? '\t' : str[i] == 'n' ? '\n' : str[i] == 'r' ? '\r' : str[i]);
                }
                else
                {
                    sb.Append(str[i]);
                }
            }
            return sb.ToString();
        }

        static void set(string strKey, string strValue)
        {
            values[strKey] = strValue;
            // Unity keeps changes in memory until PlayerPrefs.Save or quit, where this stub
            // rewrites the whole file on every set.
            Directory.CreateDirectory(Application.persistentDataPath);
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in dicValue)
            {
                sb.Append(escape(pair.Key)).Append('\t').Append(escape(pair.Value)).Append('\n');
            }
            File.WriteAllText(strFile, sb.ToString());
        }

        public static void SetInt(string strKey, int nValue)
        {
            set(strKey, nValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string strKey, float fValue)
        {
            set(strKey, fValue.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        }

        public static void SetString(string strKey, string strValue)
        {
            set(strKey, strValue);
        }

        public static int GetInt(string strKey, int nDefault = 0)
        {
            int nValue;
            return values.ContainsKey(strKey) && int.TryParse(values[strKey], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out nValue) ? nValue : nDefault;
        }

        public static float GetFloat(string strKey, float fDefault = 0f)
        {
            float fValue;
            return values.ContainsKey(strKey) && float.TryParse(values[strKey], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out fValue) ? fValue : fDefault;
        }

        public static string GetString(string strKey, string strDefault = "")
        {
            return values.ContainsKey(strKey) ? values[strKey] : strDefault;
        }

    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        /// <summary>
        /// The context is ignored here, while Unity uses it to pick out the object in the editor's
        /// console.
        /// </summary>
        public static void LogWarning(object message, Object context = null)
        {
            Console.Error.WriteLine("Warning: " + message);
        }
    }

    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;

        public static void SetResolution(int nWidth, int nHeight, bool bFullscreen)
        {
            // The size changes at once here and bFullscreen is ignored, while Unity applies a new
            // resolution, fullscreen included, once the current frame ends.
            width = nWidth;
            height = nHeight;
        }
    }

    public enum SystemLanguage
    {
        English,
        Korean
    }

    /// <summary>
    /// The device: persistentDataPath from GAME_DATA_PATH (else ./save), systemLanguage from
    /// GAME_LANGUAGE (else English), OpenURL printed to standard output.
    /// </summary>
    public static class Application
    {
        internal static string strDataPath;

        public static string persistentDataPath
        {
            get
            {
                return strDataPath ?? Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Environment.CurrentDirectory, "save");
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage language;
                return Enum.TryParse(Environment.GetEnvironmentVariable("GAME_LANGUAGE"), true, out language) ? language : SystemLanguage.English;
            }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static void OpenURL(string strUrl)
        {
            Console.WriteLine("OpenURL " + strUrl);
        }

        public static void Quit()
        {
            Player.quit();
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            // Only the single key given to Player.pressKey reads as down, and only for that one
            // frame, unlike Unity, which can report several keys down in the same frame.
            return key != KeyCode.None && Player.keyDown == key;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    /// <summary>Loads take effect at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int nIndex)
        {
            Player.requestScene(nIndex);
        }

        public static void LoadScene(string strName)
        {
            Player.requestScene(Player.sceneIndex(strName));
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Player.nScene, name = Player.sceneName(Player.nScene) };
        }
    }
}
