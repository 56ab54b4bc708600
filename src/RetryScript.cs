/*
 * Counts starts of this screen in PlayerPrefs and shows an interstitial ad on every fifth one; a
 * click reloads the current scene and stores the last mode's panel name, e.g. Reverse gives
 * ReverseGamePanel.
 */
using UnityEngine;

public class RetryScript : MonoBehaviour {

	public AudioClip clickSound;

	// Use this for initialization
	void Start () {
		int count = PlayerPrefs.GetInt("INTERSTITIAL_COUNT");

		// At a count of 0 to 3 it just grows; at 4 it resets to 0 and the ad shows.
		if (count < 4) {
			count++;
			PlayerPrefs.SetInt("INTERSTITIAL_COUNT", count);
		} else {
			PlayerPrefs.SetInt("INTERSTITIAL_COUNT", 0);
			AdPlugin.showInterstitialAd();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		GetComponent<AudioSource>().PlayOneShot(clickSound,PlayerPrefs.GetFloat("SOUND"));

		Application.LoadLevel(Application.loadedLevel);

		FlurryPlugin.logEvent("Retry");

		string lastGameMode = PlayerPrefs.GetString("GAME_MODE");

		if (lastGameMode != string.Empty) {
			PlayerPrefs.SetString("GAME_PANEL",lastGameMode+"GamePanel");
		}

		AdPlugin.hideAd();
	}
}
