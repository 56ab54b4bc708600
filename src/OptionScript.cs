/*
 * Opens the options panel as a pause. It routes UI events only to the options layer, sets the time
 * scale to 0, which halts deltaTime-based scrolling, and pauses the background music; ResumeScript
 * undoes these steps.
 */
using UnityEngine;

public class OptionScript : MonoBehaviour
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
		optionPanel.SetActive(true);
		
		Camera camera = NGUITools.FindCameraForLayer(gameObject.layer);
		UICamera uiCamera = camera.GetComponent<UICamera>();
		uiCamera.eventReceiverMask.value = 1 << LayerMask.NameToLayer("OptionLayer");
		Time.timeScale = 0f;
		GetComponent<AudioSource>().PlayOneShot(clickSound, PlayerPrefs.GetFloat("SOUND"));
		GameObject.Find("Background").gameObject.GetComponent<MusicScript>().pauseMusic();
	}
}
