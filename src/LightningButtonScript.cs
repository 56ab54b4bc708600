/*
 * Handles the Lightning mode button: after a sound and an analytics event, it opens the game
 * panel, hides its parent menu and sets GAME_MODE to Lightning once isPromoteReviewed is true;
 * otherwise it calls promoteReview.
 */
using UnityEngine;

public class LightningButtonScript : MonoBehaviour
{
		public AudioClip clickSound;
		public GameObject gamePanel;
	
		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		void OnClick ()
		{
				GetComponent<AudioSource> ().PlayOneShot (clickSound, PlayerPrefs.GetFloat ("SOUND"));
				FlurryPlugin.logEvent ("Lightning Game");
				if (PromoteReviewPlugin.isPromoteReviewed () == true) {
						gamePanel.SetActive (true);
						transform.parent.gameObject.SetActive (false);
						PlayerPrefs.SetString ("GAME_MODE", "Lightning");
				} else {
						PromoteReviewPlugin.promoteReview ();
				}
		}
}
