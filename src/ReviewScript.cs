using UnityEngine;

public class ReviewScript : MonoBehaviour {

	public AudioClip clickSound;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		ReviewPlugin.review();
		
		// Sound volume comes from the stored SOUND setting, which the game scripts set to 1 on
		// first launch.
		GetComponent<AudioSource>().PlayOneShot(clickSound,PlayerPrefs.GetFloat("SOUND"));

		FlurryPlugin.logEvent("Review");
	}
}
