using UnityEngine;

public class AdButton : MonoBehaviour {
	public AudioClip clickSound;

	// Use this for initialization
	void Start () {
		// The button stays hidden on every later start once it has been clicked, since the flag is
		// never reset here.
		if (PlayerPrefs.GetInt ("AD_BUTTON") > 0) {
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnClick(){
		GetComponent<AudioSource>().PlayOneShot(clickSound, PlayerPrefs.GetFloat("SOUND"));

		// mark
		FlurryPlugin.logEvent ("Ad Button");
		
		// Set the flag before leaving for the store, so the button does not come back on the next
		// start.
		PlayerPrefs.SetInt ("AD_BUTTON", 1);
		Application.OpenURL ("http://play.google.com/store/apps/details?id=com.example.sampleapp");
		gameObject.SetActive (false);
	}
}
