using UnityEngine;

public class FacebookScript : MonoBehaviour
{
	public AudioClip clickSound;

    void Start()
    {
    }



    void Update()
    {
    }

    /// <summary>
    /// Logs a "Facebook" event through FlurryPlugin, then plays the click sound.
    /// </summary>
    void OnClick()
    {
		FlurryPlugin.logEvent("Facebook");
		// Volume comes from the saved "SOUND" preference, which is 0 (silent) if never set.
		GetComponent<AudioSource>().PlayOneShot(clickSound,PlayerPrefs.GetFloat("SOUND"));
    }
}
