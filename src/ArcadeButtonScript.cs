using UnityEngine;

public class ArcadeButtonScript : MonoBehaviour {
	public AudioClip clickSound;
	public GameObject gamePanel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		GetComponent<AudioSource>().PlayOneShot(clickSound, PlayerPrefs.GetFloat("SOUND"));
		
		// mark
		FlurryPlugin.logEvent ("Arcade Game");

		// Showing the game panel runs the game script's Start, which reads GAME_MODE for its mode
		// label.
		gamePanel.SetActive (true);
		transform.parent.gameObject.SetActive (false);
		// The mode is saved last, after the game panel has been switched on.
		PlayerPrefs.SetString ("GAME_MODE", "Arcade");
	}
}
