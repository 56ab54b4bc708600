using UnityEngine;

public class BombButtonScript : MonoBehaviour {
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
		FlurryPlugin.logEvent ("Bomb Game");

		gamePanel.SetActive (true);
		transform.parent.gameObject.SetActive (false);
		
		PlayerPrefs.SetString ("GAME_MODE", "Bomb");
	}
}
