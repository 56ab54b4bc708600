/*
 * Connects the game to the Java FlurryAgent class. startSession and endSession pass the current
 * Unity player activity, while logEvent passes only an event name. All three return at once in the
 * macOS editor. Each call looks up the Java classes afresh, and the nested using blocks dispose
 * them innermost first when the call ends.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class FlurryPlugin : MonoBehaviour {
	/*----------------------------------------------------------------------------------------------------*/
	public static string API_KEY = "YOUR_FLURRY_API_KEY";
	/*----------------------------------------------------------------------------------------------------*/
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/*----------------------------------------------------------------------------------------------------*/
	[DllImport("__Internal")]private static extern void _startSession(string apiKey);
	
	public static void startSession() {
		// Only the macOS editor is skipped here, so the editor never reaches the Java bridge calls
		// below.
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return;
		}
		
		using (AndroidJavaClass flurry = new AndroidJavaClass("com.flurry.android.FlurryAgent")) {
			using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				// currentActivity is read as a static field of UnityPlayer and passed with API_KEY
				// as the arguments of onStartSession.
				using (AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity")) {
					flurry.CallStatic("onStartSession", currentActivity, API_KEY);
				}
			}
		}
	}
	
	/*----------------------------------------------------------------------------------------------------*/
	public static void endSession() {
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return;
		}
		
		using (AndroidJavaClass flurry = new AndroidJavaClass("com.flurry.android.FlurryAgent")) {
			using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity")) {
					// Uses the same activity lookup as startSession but passes no API key.
					flurry.CallStatic("onEndSession", currentActivity);
				}
			}
		}
	}

	/*----------------------------------------------------------------------------------------------------*/
	[DllImport("__Internal")]private static extern void _logEvent(string eventName);

	public static void logEvent(string eventName) {
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return;
		}
		
		// Unlike the session calls, no activity is fetched; only the event name is passed on.
		using (AndroidJavaClass flurry = new AndroidJavaClass("com.flurry.android.FlurryAgent")) {
			flurry.CallStatic("logEvent", eventName);
		}
	}
	/*----------------------------------------------------------------------------------------------------*/
}
