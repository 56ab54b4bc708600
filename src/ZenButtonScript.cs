using UnityEngine;

public class ZenButtonScript : MonoBehaviour {
	public AudioClip clickSound;
	public GameObject gamePanel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Sets GAME_MODE after opening the game panel; the panel's Start reads it for the mode label
	/// on its first frame.
	/// </summary>
	void OnClick() {
		GetComponent<AudioSource>().PlayOneShot(clickSound, PlayerPrefs.GetFloat("SOUND"));
		FlurryPlugin.logEvent("Zen Game");
		gamePanel.SetActive(true);
		transform.parent.gameObject.SetActive(false);
		PlayerPrefs.SetString("GAME_MODE", "Zen");
	}
}
