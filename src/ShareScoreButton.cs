using UnityEngine;

public class ShareScoreButton : MonoBehaviour {
	public AudioClip clickSound;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Reads the score that gameOver stored under SCORE, so it shares the last finished round's
	/// score.
	/// </summary>
	void OnClick() {
		int score = PlayerPrefs.GetInt("SCORE");
		SharePlugin.shareWithScore(score);
		// The SOUND preference is used as volume, 0 muting and 1 full.
		GetComponent<AudioSource>().PlayOneShot(clickSound, PlayerPrefs.GetFloat("SOUND"));
		FlurryPlugin.logEvent("ShareScoreButton");
	}
}
