// Stands in for the Unity engine's WWW (a real HTTP GET), Texture2D (a blank image written as a
// real PNG) and the Android device (AndroidJavaClass / AndroidJavaObject): the current activity,
// its installed packages (GAME_INSTALLED_PACKAGES, comma separated; none by default) and the share
// intent, which it prints.
using System;
using System.Collections.Generic;
using System.Net.Http;
using BigGustave;

namespace UnityEngine
{
    /// <summary>
    /// A GET made when created. GAME_WWW_HOSTS ("name=host:port,...") points a host name at
    /// another address.
    /// </summary>
    public class WWW
    {
        public string text = "";
        public string error;
        public bool isDone;

        /// <summary>
        /// The request runs to completion inside the constructor, so isDone is already true when
        /// the constructor returns; Unity's WWW downloads asynchronously and is polled or yielded
        /// on.
        /// </summary>
        public WWW(string strUrl)
        {
            UriBuilder uri = new UriBuilder(strUrl);
            foreach (string strPair in (Environment.GetEnvironmentVariable("GAME_WWW_HOSTS") ?? "").Split(','))
            {
                string[] arrPair = strPair.Split('=');
                if (arrPair.Length == 2 && arrPair[0] == uri.Host)
                {
                    string[] arrAddress = arrPair[1].Split(':');
                    uri.Host = arrAddress[0];
                    uri.Port = arrAddress.Length > 1 ? int.Parse(arrAddress[1]) : 80;
                }
            }
            try
            {
                using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
                {
                    text = client.GetStringAsync(uri.Uri).GetAwaiter().GetResult();
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            isDone = true;
        }
    }

    public enum TextureFormat
    {
        RGB24
    }

    public class Texture2D : Object
    {
        private int nWidth;
        private int nHeight;

        public Texture2D(int nWidth, int nHeight, TextureFormat format, bool bMipmap)
        {
            this.nWidth = nWidth;
            this.nHeight = nHeight;
        }

        /// <summary>There is no renderer: the pixels stay blank.</summary>
        public void ReadPixels(Rect rect, int nX, int nY)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            return PngBuilder.Create(nWidth, nHeight, false).Save();
        }
    }

    public class AndroidJavaObject
    {
        internal string strClass;
        internal object value;
        internal Dictionary<string, object> dicExtra = new Dictionary<string, object>();

        /// <summary>
        /// The constructor arguments are ignored; Unity passes them to the Java constructor.
        /// </summary>
        public AndroidJavaObject(string strClass, params object[] args)
        {
            this.strClass = strClass;
        }

        internal static AndroidJavaObject wrap(string strClass, object value)
        {
            AndroidJavaObject obj = new AndroidJavaObject(strClass);
            obj.value = value;
            return obj;
        }

        public T Get<T>(string strField)
        {
            return (T)(strField == "packageName" ? value : dicExtra[strField]);
        }

        public void Call(string strMethod, params object[] args)
        {
            Call<AndroidJavaObject>(strMethod, args);
        }

        /// <summary>
        /// Only the method names below are emulated; any other name does nothing and returns this
        /// object cast to T, where Unity would call the Java method.
        /// </summary>
        public T Call<T>(string strMethod, params object[] args)
        {
            object result = this;
            switch (strMethod)
            {
                case "getPackageManager":
                    result = wrap("android.content.pm.PackageManager", null);
                    break;
                case "getInstalledPackages":
                    string strInstalled = Environment.GetEnvironmentVariable("GAME_INSTALLED_PACKAGES") ?? "";
                    result = wrap("java.util.List", strInstalled.Split(',', StringSplitOptions.RemoveEmptyEntries));
                    break;
                case "size":
                    result = ((string[])value).Length;
                    break;
                case "get":
                    result = wrap("android.content.pm.PackageInfo", ((string[])value)[(int)args[0]]);
                    break;
                case "setAction":
                case "setType":
                    dicExtra[strMethod] = args[0];
                    break;
                case "putExtra":
                    dicExtra[(string)args[0]] = args[1];
                    break;
                case "startActivity":
                    AndroidJavaObject intent = (AndroidJavaObject)((AndroidJavaObject)args[0]).value;
                    Console.WriteLine("startActivity " + ((AndroidJavaObject)args[0]).dicExtra["title"] + ": " + intent);
                    break;
            }
            return (T)result;
        }

        public override string ToString()
        {
            if (value != null)
            {
                return value.ToString();
            }
            List<string> list = new List<string>();
            foreach (KeyValuePair<string, object> pair in dicExtra)
            {
                list.Add(pair.Key + "=" + pair.Value);
            }
            return strClass + " {" + string.Join(", ", list) + "}";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string strClass) : base(strClass)
        {
        }

        public T GetStatic<T>(string strField)
        {
            if (strField == "currentActivity")
            {
                return (T)(object)wrap("android.app.Activity", null);
            }
            // Builds the value from the field name instead of reading a Java static: "ACTION_SEND"
            // gives "android.intent.action.SEND" and "EXTRA_TEXT" gives
            // "android.intent.extra.TEXT".
            return (T)(object)("android.intent." + (strField.StartsWith("ACTION_") ? "action." : "extra.") + strField.Substring(strField.IndexOf('_') + 1));
        }

        public T CallStatic<T>(string strMethod, params object[] args)
        {
            AndroidJavaObject result = wrap(strMethod == "parse" ? "android.net.Uri" : "android.content.Intent", args[0]);
            if (strMethod == "createChooser")
            {
                result.dicExtra["title"] = args[1];
            }
            return (T)(object)result;
        }
    }
}
