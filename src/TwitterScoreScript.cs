using UnityEngine;

public class TwitterScoreScript : MonoBehaviour {
	public AudioClip clickSound;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Reads the score but only plays the click and logs the event.
	/// </summary>
	void OnClick() {
		int score = PlayerPrefs.GetInt("SCORE");
		GetComponent<AudioSource>().PlayOneShot(clickSound, PlayerPrefs.GetFloat("SOUND"));
		FlurryPlugin.logEvent("TwitterScore");
	}
}
