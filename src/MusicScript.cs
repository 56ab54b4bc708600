/*
 * Plays one of two background tracks, picked at random on each playMusic call, at the volume
 * stored in SOUND; the stop and pause methods act on the same AudioSource.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour
{
	public AudioClip music1;
	public AudioClip music2;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void playMusic()
	{
		
		// The int Range(0, 2) yields 0 or 1, so each track is picked about half the time.
		if (Random.Range(0, 2) == 0)
 		{
			GetComponent<AudioSource>().clip = music1;
		}
		else
		{
			GetComponent<AudioSource>().clip = music2;
		}
		GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SOUND");
		GetComponent<AudioSource>().Play();
	}
	
	public void stopMusic()
	{
		GetComponent<AudioSource>().Stop();
	}
	
	public void pauseMusic()
	{
		GetComponent<AudioSource>().Pause();
	}
}
