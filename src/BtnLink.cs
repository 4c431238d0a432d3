/*
 * Button handlers that open external pages. Facebook opens the page in the installed app when its
 * package is found and in the browser otherwise, and Rate opens the store listing.
 */
using UnityEngine;

/// <summary>
/// Btn link.
/// </summary>
public class BtnLink : MonoBehaviour {

	public void Facebook(){
		if(checkPackageAppIsPresent("com.facebook.katana")){
			Application.OpenURL("fb://page/000000000000000");
		}else{
			Application.OpenURL("https://www.facebook.com/examplestudio");
		}
	}
	/// <summary>
	/// Uses the Android JNI bridge to get the package manager's list of installed packages, then
	/// returns true at the first packageName that compares equal to the argument. It only works on
	/// Android.
	/// </summary>
	private bool checkPackageAppIsPresent(string package) {
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject appList =packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
		int size =appList.Call<int>("size");
		for (int i = 0; i < size; i++) {
			AndroidJavaObject appInfo =appList.Call<AndroidJavaObject>("get", i);
			string packageNew = appInfo.Get<string>("packageName");
			if (packageNew.CompareTo(package) == 0){
				return true;
			}
		}
		return false;
	}
	public void Rate(){
		Application.OpenURL("market://details?id=com.example.lolrande");
	}
}
