using UnityEngine;

public class MoreScript : MonoBehaviour
{
	public AudioClip clickSound;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnClick()
	{
		// Opens the more-games view, plays the click and logs the analytics event.
		MorePlugin.more();
		GetComponent<AudioSource>().PlayOneShot(clickSound, PlayerPrefs.GetFloat("SOUND"));
		FlurryPlugin.logEvent("More");
	}
}
