/*
 * Plays the click and logs the tap. Only once the review plugin reports a review does it open the
 * game panel, hide this button's menu and set the Fire mode; otherwise it asks for a review and
 * leaves the menu as it is.
 */
using UnityEngine;

public class FireButtonScript : MonoBehaviour {
	
	//UI
	public AudioClip clickSound;
	public GameObject gamePanel;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnClick(){
		GetComponent<AudioSource>().PlayOneShot(clickSound,PlayerPrefs.GetFloat("SOUND"));
		FlurryPlugin.logEvent("Fire Game");
		if(PromoteReviewPlugin.isPromoteReviewed())
		{
			gamePanel.SetActive(true);
			transform.parent.gameObject.SetActive(false);
			PlayerPrefs.SetString("GAME_MODE","Fire");
		}
		else{
			PromoteReviewPlugin.promoteReview();
		}
	}
}
