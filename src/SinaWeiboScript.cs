using UnityEngine;

public class SinaWeiboScript : MonoBehaviour {
	public AudioClip clickSound;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Plays the click at the SOUND volume and logs the tap.
	/// </summary>
	void OnClick() {
		FlurryPlugin.logEvent("SinaWeibo");
		GetComponent<AudioSource>().PlayOneShot(clickSound, PlayerPrefs.GetFloat("SOUND"));
	}
}
