using UnityEngine;

public class SinaWeiboScoreScript : MonoBehaviour {
	public AudioClip clickSound;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Only plays the click and logs the event; the score is read but not sent anywhere.
	/// </summary>
	void OnClick() {
		int score = PlayerPrefs.GetInt("SCORE");
		GetComponent<AudioSource>().PlayOneShot(clickSound, PlayerPrefs.GetFloat("SOUND"));
		FlurryPlugin.logEvent("SinaWeiboScore");
	}
}
