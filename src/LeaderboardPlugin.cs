/*
 * Exposes Google Play Games leaderboards through static calls. init activates the platform and
 * tries to sign in, while showLeaderboard and reportScore each pick a leaderboard ID from the
 * GAME_MODE preference. Sign-in failures are counted in PlayerPrefs, and a success resets the
 * count. One static field holds the chosen ID for both calls.
 */
using UnityEngine;
using System;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class LeaderboardPlugin:MonoBehaviour
{
	void Awake ()
	{
	}
	
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// Starts empty and is overwritten only for a known mode, so an unknown GAME_MODE reuses
	/// whatever ID the previous call chose.
	/// </summary>
	static string leaderboardID = string.Empty;

	public static void init(){
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();

		// With three or more recorded failures, init skips authentication, though showLeaderboard
		// still authenticates on demand.
		if(PlayerPrefs.GetInt("LEADERBOARD_FAIL_TIME")>=3){
			Debug.Log("Fail 3 Times");
			return;
		}
		
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				Debug.Log("Authentication successful");
				PlayerPrefs.SetInt("LEADERBOARD_FAIL_TIME", 0);
			}
			else{
				Debug.Log("Authentication failed");
				int failTime = PlayerPrefs.GetInt("LEADERBOARD_FAIL_TIME");
				failTime++;
				PlayerPrefs.SetInt("LEADERBOARD_FAIL_TIME", failTime);
			}
		});
	}	
	
	public static void showLeaderboard(){
		string gameMode = PlayerPrefs.GetString("GAME_MODE");
		if(gameMode=="Classic"){
			leaderboardID = GPGSIds.leaderboard_classic_mode;
		}
		else if(gameMode=="Arcade"){
			leaderboardID = GPGSIds.leaderboard_arcade_mode;
		}
		else if(gameMode=="Zen"){
			leaderboardID = GPGSIds.leaderboard_zen_mode;
		}
		else if(gameMode=="Rush"){
			leaderboardID = GPGSIds.leaderboard_rush_mode;
		}
		else if(gameMode=="Relay"){
			leaderboardID = GPGSIds.leaderboard_relay_mode;
		}
		else if(gameMode=="Bomb"){
			leaderboardID = GPGSIds.leaderboard_bomb_mode;
		}
		else if(gameMode=="Lightning"){
			leaderboardID = GPGSIds.leaderboard_lightning_mode;
		}
		else if(gameMode=="Double"){
			leaderboardID = GPGSIds.leaderboard_double_mode;
		}
		else if(gameMode=="Reverse"){
			leaderboardID = GPGSIds.leaderboard_reverse_mode;
		}
		else if(gameMode=="Frozen"){
			leaderboardID = GPGSIds.leaderboard_frozen_mode;
		}
		else if(gameMode=="Fire"){
			leaderboardID = GPGSIds.leaderboard_fire_mode;
		}


	    // If the user is not signed in, authenticate first and open the board from the callback; a
	    // failure here is logged but not added to the failure count.
	    if (((PlayGamesPlatform)Social.Active).IsAuthenticated()){
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardID);
		}
		else{
			Social.localUser.Authenticate((bool success) => {
				if (success) {
					Debug.Log("Authentication successful");
					((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardID);
					PlayerPrefs.SetInt("LEADERBOARD_FAIL_TIME", 0);
				}
				else
					Debug.Log("Authentication failed");
			});
		}
	}
	
	public static void reportScore(int score){
		string gameMode = PlayerPrefs.GetString("GAME_MODE");
		if(gameMode=="Classic"){
			leaderboardID = GPGSIds.leaderboard_classic_mode;
		}
		else if(gameMode=="Arcade"){
			leaderboardID = GPGSIds.leaderboard_arcade_mode;
		}
		else if(gameMode=="Zen"){
			leaderboardID = GPGSIds.leaderboard_zen_mode;
		}
		else if(gameMode=="Rush"){
			leaderboardID = GPGSIds.leaderboard_rush_mode;
		}
		else if(gameMode=="Relay"){
			leaderboardID = GPGSIds.leaderboard_relay_mode;
		}
		else if(gameMode=="Bomb"){
			leaderboardID = GPGSIds.leaderboard_bomb_mode;
		}
		else if(gameMode=="Lightning"){
			leaderboardID = GPGSIds.leaderboard_lightning_mode;
		}
		else if(gameMode=="Double"){
			leaderboardID = GPGSIds.leaderboard_double_mode;
		}
		else if(gameMode=="Reverse"){
			leaderboardID = GPGSIds.leaderboard_reverse_mode;
		}
		else if(gameMode=="Frozen"){
			leaderboardID = GPGSIds.leaderboard_frozen_mode;
		}
		else if(gameMode=="Fire"){
			leaderboardID = GPGSIds.leaderboard_fire_mode;
		}
		// The callback only logs the outcome and makes no retry.
		Social.ReportScore(score, leaderboardID, (bool success) => {
			// handle success or failure
			Debug.Log(success ? "Reported score successfully" : "Failed to report score");
		});
	}
}
