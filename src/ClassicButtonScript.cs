using UnityEngine;

public class ClassicButtonScript : MonoBehaviour {
	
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
		// Volume comes from the SOUND pref, which stays 0 until a game scene's Start first sets it
		// to 1.
		GetComponent<AudioSource>().PlayOneShot(clickSound,PlayerPrefs.GetFloat("SOUND"));
		FlurryPlugin.logEvent("Classic Game");
		gamePanel.SetActive(true);
		transform.parent.gameObject.SetActive(false); //hide
		// The game panel's Start reads GAME_MODE for its mode label, so this must be stored before
		// that Start runs.
		PlayerPrefs.SetString("GAME_MODE","Classic");
	}
}
