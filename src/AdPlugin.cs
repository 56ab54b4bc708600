/*
 * Static calls that each make a fresh Java object of the Android ad plugin class and call one of
 * its methods with no arguments, to show or hide a banner ad or to load or show an interstitial
 * ad. Start and Update are empty.
 */
using UnityEngine;

public class AdPlugin : MonoBehaviour {	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/*----------------------------------------------------------------------------------------------------*/
	public static void showAd() {
		// No Java object is kept in this class, so every call constructs its own.
		AndroidJavaObject plugin = new AndroidJavaObject("com.garlavio.ad.AdPlugin");
		plugin.Call("showAd");
	}
	
	/*----------------------------------------------------------------------------------------------------*/
	public static void hideAd() {
		AndroidJavaObject plugin = new AndroidJavaObject("com.garlavio.ad.AdPlugin");
		plugin.Call("hideAd");
	}
	
	/*----------------------------------------------------------------------------------------------------*/
	public static void loadInterstitialAd() {
		AndroidJavaObject plugin = new AndroidJavaObject("com.garlavio.ad.AdPlugin");
		plugin.Call("loadInterstitialAd");
	}
	
	/*----------------------------------------------------------------------------------------------------*/
	public static void showInterstitialAd() {
		AndroidJavaObject plugin = new AndroidJavaObject("com.garlavio.ad.AdPlugin");
		plugin.Call("showInterstitialAd");
	}
	/*----------------------------------------------------------------------------------------------------*/
}
