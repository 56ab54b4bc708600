using UnityEngine;

/// <summary>
/// Only the score is read and the tap is logged; the score is not used here.
/// </summary>
public class FacebookScoreScript : MonoBehaviour {
	
	//UI
	public AudioClip clickSound;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnClick(){
		// SCORE holds milliseconds in Classic mode and tile count in Double mode.
		int score = PlayerPrefs.GetInt("SCORE");
		GetComponent<AudioSource>().PlayOneShot(clickSound,PlayerPrefs.GetFloat("SOUND"));
		//Flurry
		FlurryPlugin.logEvent("FacebookScore");
	}
}
