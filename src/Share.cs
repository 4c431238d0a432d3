/*
 * Captures the screen as a PNG, saves it under the persistent data path and, outside the editor,
 * passes it to the Android share chooser with preset text and subject. ButtonShare starts the
 * ShareScreenshot coroutine. The coroutine sets isProcessing for its whole run, so repeat presses
 * are ignored until it finishes.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class Share : MonoBehaviour
{
    private bool isProcessing;

    private string shareText = "Let's Combine!\n";
    private string gameLink = "Download the game on play store at \nhttps://play.google.com/store/apps/details?id=com.example.itemdefense";
    private string subject = "LOL ITEM RANDOM DEFENSE";


    public void ButtonShare()
    {
        if (!isProcessing)
            StartCoroutine(ShareScreenshot());
    }

    public IEnumerator ShareScreenshot()
    {
        isProcessing = true;

        // ReadPixels needs the frame to be fully rendered, so the capture waits for the end of the
        // frame.
        yield return new WaitForEndOfFrame();


        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        byte[] dataToSave = screenTexture.EncodeToPNG();
        // The PNG bytes are already held, so the texture can be freed before the write.
        Destroy(screenTexture);

        // The file name is a timestamp to the second, so two captures within one second write to
        // the same path.
        string destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        File.WriteAllBytes(destination, dataToSave);

        // In the editor the file is still written, but the Android intent is skipped.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);

            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText + gameLink);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
            intentObject.Call<AndroidJavaObject>("setType", "image/png");

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            // The chooser lets the user pick the receiving app, with the fixed string as its
            // title.
            var chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "ShareTest");
            currentActivity.Call("startActivity", chooser);
        }

        isProcessing = false;
    }
}
