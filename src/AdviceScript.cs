using UnityEngine;

public class AdviceScript : MonoBehaviour {
	public AudioClip clickSound;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		// Logging and the click sound come after the plugin call, so both happen whatever the
		// plugin shows.
		AdvicePlugin.advice ();
		GetComponent<AudioSource>().PlayOneShot(clickSound, PlayerPrefs.GetFloat("SOUND"));
		FlurryPlugin.logEvent ("Advice");
	}
}
