using UnityEngine;

public class RelayButtonScript : MonoBehaviour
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
	
	void OnClick()
	{
		GetComponent<AudioSource>().PlayOneShot(clickSound, PlayerPrefs.GetFloat("SOUND"));
		FlurryPlugin.logEvent("Relay Game");
		gamePanel.SetActive(true);
		// Hides the menu panel holding this button and shows the game panel, recording the mode
		// for its label.
		transform.parent.gameObject.SetActive(false);
		
		PlayerPrefs.SetString("GAME_MODE", "Relay");
	}
}
