/*
 * Toggles the saved SOUND volume between 1 and 0 on click, and shows the matching localized On or
 * Off text in the UILabel on the object's first child.
 */
using UnityEngine;

public class SoundScript : MonoBehaviour {
	public AudioClip clickSound;
	private Camera camera;
	// Use this for initialization
	void Start () {
		camera = NGUITools.FindCameraForLayer(gameObject.layer);
		refreshSound();
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		float sound = PlayerPrefs.GetFloat("SOUND");
		// Only exactly 0 counts as off. Any other stored value, such as 0.5, switches to 0.
		if (sound == 0) {
			PlayerPrefs.SetFloat("SOUND", 1);
		} else {
			PlayerPrefs.SetFloat("SOUND", 0);
		}
		refreshSound();
		
		// The click plays at the new volume, so switching sound off plays it silently.
		GetComponent<AudioSource>().PlayOneShot(clickSound, PlayerPrefs.GetFloat("SOUND"));
		FlurryPlugin.logEvent("Sound");
	}

	void refreshSound(){
		GameObject soundLabelObj = gameObject.transform.GetChild(0).gameObject;
		UILabel soundLabel = soundLabelObj.GetComponent<UILabel>();
		float sound = PlayerPrefs.GetFloat("SOUND");
		if (sound == 0) {
			soundLabel.text = LocalizationPlugin.getLocalString("Sound: Off");
		} else {
			soundLabel.text = LocalizationPlugin.getLocalString("Sound: On");
		}
	}
}
