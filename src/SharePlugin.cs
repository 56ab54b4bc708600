/*
 * Shares a screenshot and a localized message through the Android share sheet. Both public methods
 * build the same ACTION_SEND intent. The intent carries the PNG named Screenshot.png under the
 * persistent data path plus a text extra. It is wrapped in a chooser titled with the app name and
 * started from Unity's current activity. The two methods differ only in whether the message
 * includes a score. The intent only points at the file, so the screenshot must already exist on
 * disk when sharing starts.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using System;

public class SharePlugin : MonoBehaviour {
	/// <summary>
	/// Binds a native _share function through "__Internal", which links it into the app binary
	/// itself, the convention for iOS native plugins.
	/// </summary>
	[DllImport ("__Internal", EntryPoint = "_share")]
	extern static private void _share (string iosPath, string message, string appAddress);
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static void init(){

	}

	/// <summary>
	/// The message comes from LocalizationPlugin's score variant with Twitter as the platform.
	/// Everything after that line matches share().
	/// </summary>
	public static void shareWithScore(int score){
		string message = LocalizationPlugin.getShareScoreString(score, LocalizationPlugin.SocialPlatform.Twitter);
		string photoPath = Application.persistentDataPath + "/Screenshot.png";
		string appName = LocalizationPlugin.getAppName();
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://"+photoPath);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		
		// file type for png image.
		intentObject.Call<AndroidJavaObject>("setType", "image/png");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);
		
		AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jclass.GetStatic<AndroidJavaObject>("currentActivity");
		// createChooser has the system show an app picker titled with the app name, instead of
		// sending the intent to a single default handler.
		AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, appName);
		jo.Call("startActivity", jChooser); 
	}

	public static void share(){
		string message = LocalizationPlugin.getShareString(LocalizationPlugin.SocialPlatform.Twitter);
		string photoPath = Application.persistentDataPath + "/Screenshot.png";
		string appName = LocalizationPlugin.getAppName();
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://"+photoPath);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		
		// file type for png image.
		intentObject.Call<AndroidJavaObject>("setType", "image/png");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);
		
		AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jclass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, appName);
		jo.Call("startActivity", jChooser); 
	}
}
