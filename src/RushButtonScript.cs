using UnityEngine;

public class RushButtonScript : MonoBehaviour {

	public AudioClip clickSound;

	public GameObject gamePanel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		// Sound volume comes from the stored SOUND setting. The menu panel is hidden after the
		// game panel is shown.
		GetComponent<AudioSource>().PlayOneShot(clickSound,PlayerPrefs.GetFloat("SOUND"));
		
		FlurryPlugin.logEvent("Rush Game");

		gamePanel.SetActive(true);
		
		transform.parent.gameObject.SetActive(false);

		PlayerPrefs.SetString("GAME_MODE","Rush");
	}
}
