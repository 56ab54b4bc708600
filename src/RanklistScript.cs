using UnityEngine;

public class RanklistScript : MonoBehaviour
{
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
		// Shows the leaderboard, plays the click and logs the analytics event.
		LeaderboardPlugin.showLeaderboard();
		GetComponent<AudioSource>().PlayOneShot(clickSound, PlayerPrefs.GetFloat("SOUND"));
		
		FlurryPlugin.logEvent("Leaderboard");
	}
}
