/*
 * Prepares the rating prompt on the Java plugin with five localized texts, and asks it to show the
 * review flow on demand. A new Java object is created for each call.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class ReviewPlugin : MonoBehaviour {
	/*----------------------------------------------------------------------------------------------------*/
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/*----------------------------------------------------------------------------------------------------*/
	[DllImport("__Internal")]private static extern void _init(string appID);
	
	public static void init() {
		// init returns early in the macOS editor; review has no such check.
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return;
		}
		
		// Each key is translated by exact match, so any change to these English literals must also
		// be made in LocalizationPlugin.getLocalString, or the English text will be shown instead.
		string review = LocalizationPlugin.getLocalString("Review");
		string review_message = LocalizationPlugin.getLocalString("If you enjoy playing this game, would you mind taking a moment to rate it?\nIt won't take more than a minute.\nThanks for your support!");
		string review_rate = LocalizationPlugin.getLocalString("Rate it");
		string review_no = LocalizationPlugin.getLocalString("No, Thanks");
		string review_later = LocalizationPlugin.getLocalString("Later");
		
		AndroidJavaObject plugin = new AndroidJavaObject("com.garlavio.review.ReviewPlugin");
		// The argument order is title, message, rate, decline and later, and it must match the
		// Java init signature.
		plugin.Call("init", review, review_message, review_rate, review_no, review_later);
	}
	
	/*----------------------------------------------------------------------------------------------------*/
	[DllImport("__Internal")]private static extern void _review();
	
	public static void review() {
		// Passes no texts; the call relies on whatever the Java side holds.
		AndroidJavaObject plugin = new AndroidJavaObject("com.garlavio.review.ReviewPlugin");
		plugin.Call("review");
	}
}
