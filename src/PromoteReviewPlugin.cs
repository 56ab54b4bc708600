/*
 * Asks the Java plugin whether the unlock-by-review offer has been accepted, and shows that offer
 * with localized title, message and button labels. A new Java object is created for each call.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class PromoteReviewPlugin : MonoBehaviour {
	/*----------------------------------------------------------------------------------------------------*/
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/*----------------------------------------------------------------------------------------------------*/
	[DllImport("__Internal")]private static extern bool _isPromoteReviewed();
	
	public static bool isPromoteReviewed() {		
		AndroidJavaObject plugin = new AndroidJavaObject("com.garlavio.promoteReview.PromoteReviewPlugin");
		// The Java side answers with an int rather than a bool.
		int isPromoteReviewed = plugin.Call<int>("isPromoteReviewed");
		// Only exactly 1 counts as reviewed; 0 or any other value returns false.
		if(isPromoteReviewed == 1) return true;
		
		return false;
	}
	
	/*----------------------------------------------------------------------------------------------------*/
	[DllImport("__Internal")]private static extern void _promoteReview();
	
	/// <summary>
	/// The four labels are localized first, in the current system language, and then passed in the
	/// order title, message, yes, no, which must match the Java method's parameters.
	/// </summary>
	public static void promoteReview() {
		string unlock_title = LocalizationPlugin.getLocalString("Unlock");
		string unlock_message = LocalizationPlugin.getLocalString("Give us 5 stars good review, unlock all game modes?");
		string unlock_yes = LocalizationPlugin.getLocalString("Yes");
		string unlock_no = LocalizationPlugin.getLocalString("No");
		
		AndroidJavaObject plugin = new AndroidJavaObject("com.garlavio.promoteReview.PromoteReviewPlugin");
		plugin.Call("promoteReview", unlock_title, unlock_message, unlock_yes, unlock_no);
	}
}
