/*
 * Closes the options panel when clicked and plays the click sound. It restores UI event handling
 * to the game, UI and game-over layers, then unpauses time and restarts the music depending on the
 * shared flags.
 */
using UnityEngine;

public class ResumeScript : MonoBehaviour
{
	public GameObject optionPanel;
	public AudioClip clickSound;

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
		optionPanel.SetActive(false);
		
		Camera camera = NGUITools.FindCameraForLayer(gameObject.layer);
		
		UICamera uiCamera = camera.GetComponent<UICamera>();
		uiCamera.eventReceiverMask.value = 1 << LayerMask.NameToLayer("GameLayer") | 1 << LayerMask.NameToLayer("UILayer") | 1 << LayerMask.NameToLayer("GameOverLayer");
		// After a game over, the time scale is left as the options button set it.
		if (PlayerPrefs.GetInt("IS_GAME_OVER") == 0)
		{
			Time.timeScale = 1f;
		}
		// Music only restarts if a game had begun; playMusic picks a random track again.
		if (PlayerPrefs.GetInt("IS_STARTING") == 1)
		{
			GameObject.Find("Background").gameObject.GetComponent<MusicScript>().playMusic();
		}
		
		FlurryPlugin.logEvent("Resume");
	}
}
