using UnityEngine;

public class ReverseButtonScript : MonoBehaviour {

	public AudioClip clickSound;

	public GameObject gamePanel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		// GAME_MODE is read on retry to reopen this panel, and by the game script to build the
		// mode label.
		GetComponent<AudioSource>().PlayOneShot(clickSound,PlayerPrefs.GetFloat("SOUND"));

		FlurryPlugin.logEvent("Reverse Game");

		gamePanel.SetActive(true);

		transform.parent.gameObject.SetActive(false);

		// Stored so retry and the mode label know the last mode chosen.
		PlayerPrefs.SetString("GAME_MODE","Reverse");
	}
}
