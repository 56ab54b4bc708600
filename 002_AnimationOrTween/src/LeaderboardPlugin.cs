using UnityEngine;
using System;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class LeaderboardPlugin:MonoBehaviour
{
	public LeaderboardPlugin ()
	{
	}
	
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
	/// Shared by both methods below; a mode not listed keeps the previous id.
	/// </summary>
	static string leaderboardID = string.Empty;

	public static void init(){
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();

		// After three failed sign-ins in a row, automatic sign-in is no longer tried; a success in
		// showLeaderboard resets the count.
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
			leaderboardID = "LEADERBOARD_ID_CLASSIC";
		}
		else if(gameMode=="Arcade"){
			leaderboardID = "LEADERBOARD_ID_ARCADE";
		}
		else if(gameMode=="Zen"){
			leaderboardID = "LEADERBOARD_ID_ZEN";
		}
		else if(gameMode=="Rush"){
			leaderboardID = "LEADERBOARD_ID_RUSH";
		}
		else if(gameMode=="Relay"){
			leaderboardID = "LEADERBOARD_ID_RELAY";
		}
		else if(gameMode=="Bomb"){
			leaderboardID = "LEADERBOARD_ID_BOMB";
		}
		else if(gameMode=="Lightning"){
			leaderboardID = "LEADERBOARD_ID_LIGHTNING";
		}
		else if(gameMode=="Double"){
			leaderboardID = "LEADERBOARD_ID_DOUBLE";
		}
		else if(gameMode=="Reverse"){
			leaderboardID = "LEADERBOARD_ID_REVERSE";
		}
		else if(gameMode=="Frozen"){
			leaderboardID = "LEADERBOARD_ID_FROZEN";
		}
		else if(gameMode=="Fire"){
			leaderboardID = "LEADERBOARD_ID_FIRE";
		}


	    // Signs in on demand when the board is opened, even past the failure limit.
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
			leaderboardID = "LEADERBOARD_ID_CLASSIC";
		}
		else if(gameMode=="Arcade"){
			leaderboardID = "LEADERBOARD_ID_ARCADE";
		}
		else if(gameMode=="Zen"){
			leaderboardID = "LEADERBOARD_ID_ZEN";
		}
		else if(gameMode=="Rush"){
			leaderboardID = "LEADERBOARD_ID_RUSH";
		}
		else if(gameMode=="Relay"){
			leaderboardID = "LEADERBOARD_ID_RELAY";
		}
		else if(gameMode=="Bomb"){
			leaderboardID = "LEADERBOARD_ID_BOMB";
		}
		else if(gameMode=="Lightning"){
			leaderboardID = "LEADERBOARD_ID_LIGHTNING";
		}
		else if(gameMode=="Double"){
			leaderboardID = "LEADERBOARD_ID_DOUBLE";
		}
		else if(gameMode=="Reverse"){
			leaderboardID = "LEADERBOARD_ID_REVERSE";
		}
		else if(gameMode=="Frozen"){
			leaderboardID = "LEADERBOARD_ID_FROZEN";
		}
		else if(gameMode=="Fire"){
			leaderboardID = "LEADERBOARD_ID_FIRE";
		}
		// Uses whatever id was last chosen; without a successful sign-in the report can fail and
		// is only logged.
		Social.ReportScore(score, leaderboardID, (bool success) => {
			// handle success or failure
			Debug.Log(success ? "Reported score successfully" : "Failed to report score");
		});
	}
}
