/*
 * Handles the Frozen mode button: after a sound and an analytics event, it opens the game panel,
 * hides its parent menu and sets GAME_MODE to Frozen once isPromoteReviewed is true; otherwise it
 * calls promoteReview.
 */
using UnityEngine;

public class FrozenButtonScript : MonoBehaviour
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
				FlurryPlugin.logEvent ("Frozen Game");
				if (PromoteReviewPlugin.isPromoteReviewed () == true) {
						gamePanel.SetActive (true);
						transform.parent.gameObject.SetActive (false);
						PlayerPrefs.SetString ("GAME_MODE", "Frozen");
				} else {
						PromoteReviewPlugin.promoteReview ();
				}
		}
}
