/*
 * Start clears the IS_STARTING flag; a click plays a sound, reloads the current scene, clears
 * GAME_PANEL and hides the ad.
 */
using UnityEngine;

public class HomeScript : MonoBehaviour
{
		public AudioClip clickSound;
	
		// Use this for initialization
		void Start ()
		{
				PlayerPrefs.SetInt ("IS_STARTING", 0);
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		void OnClick ()
		{
				GetComponent<AudioSource> ().PlayOneShot (clickSound, PlayerPrefs.GetFloat ("SOUND"));
				Application.LoadLevel (Application.loadedLevel);
				FlurryPlugin.logEvent ("Home");
        PlayerPrefs.SetString("GAME_PANEL", string.Empty);
        AdPlugin.hideAd();
		}
}
