using UnityEngine;

/// <summary>
/// The same pattern as ClassicButtonScript, but it stores GAME_MODE "Double" before its panel's
/// Start runs.
/// </summary>
public class DoubleButtonScript : MonoBehaviour {
	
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
		FlurryPlugin.logEvent("Double Game");
		gamePanel.SetActive(true);
		transform.parent.gameObject.SetActive(false);
		PlayerPrefs.SetString("GAME_MODE","Double");
	}
}
