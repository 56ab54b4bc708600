/*
 * Checks, by the calls left in the engine log, that buttons and start-up reach the native helpers,
 * analytics, sharing and Play Games sign-in. It also runs two scene scripts directly: a row script
 * that moves ground pieces, and the background scaling. Since cuts the log at a mark taken just
 * before an action, so only that action's lines are judged.
 */
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class PluginTests : Play {
	static string[] Since(int mark) {
		// Mark is a log count taken earlier; skipping that many lines leaves only what was logged
		// after it.
		return Engine.Log.Skip(mark).ToArray();
	}

	[Fact]
	public void ShareSendsTheScreenshotAndTheTextThroughTheChooser() {
		Run("click ClassicButton");
		// Over 0.6 s of play, a screenshot is written under persistentDataPath, which the share
		// intent later sends.
		Run("wait 0.6");
		string photo = Application.persistentDataPath + "/Screenshot.png";
		Assert.True(File.Exists(photo));
		Run("click PauseButton");
		int mark = Engine.Log.Count;
		Run("click ShareButton");
		// Sharing runs as a chain of Android calls: a send intent carrying the screenshot as a
		// file URI, a png type and the share text, wrapped in a chooser that the current activity
		// starts.
		string[] log = Since(mark);
		Assert.Contains("android.content.Intent.setAction(\"ACTION_SEND\")", log);
		Assert.Contains("android.net.Uri.parse(\"file://" + photo + "\")", log);
		Assert.Contains("android.content.Intent.putExtra(\"EXTRA_STREAM\", android.net.Uri.parse)", log);
		Assert.Contains("android.content.Intent.setType(\"image/png\")", log);
		Assert.Contains("android.content.Intent.putExtra(\"EXTRA_TEXT\", \"I am playing #GameOfTile !\\nApp Store: http://itunes.apple.com/app/idYOUR_IOS_APP_ID\\nGoogle Play: http://play.google.com/store/apps/details?id=com.garlavio.BlackTiles\")", log);
		Assert.Contains("android.content.Intent.createChooser(android.content.Intent, \"GameOfTile\")", log);
		Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent.createChooser)", log);
		Assert.Contains("com.flurry.android.FlurryAgent.logEvent(\"ShareButton\")", log);
	}

	[Fact]
	public void ShareScoreTextCarriesTheScoreAndTheLocalizedMode() {
		Restart(SystemLanguage.ChineseTraditional);
		Run("click DoubleButton");
		GameOver();
		Run("click ShareScoreButton");
		// The share-score text carries the score 2, from GameOver's one tap on a double row, and
		// the Traditional Chinese mode name.
		Assert.Contains(Engine.Log, l => l.StartsWith("android.content.Intent.putExtra(\"EXTRA_TEXT\", \"我剛在 #方塊遊戲 的雙排模式中達到了 2 ，強烈推薦。"));
		Assert.True(Logged("com.flurry.android.FlurryAgent.logEvent(\"ShareScoreButton\")"));
	}

	[Fact]
	public void RanklistShowsTheModeBoardSigningInFirstWhenNeeded() {
		PlayGamesPlatform.SignInFails = true;
		Restart();
		Run("click ReverseButton");
		GameOver();
		// With sign-in failing, the game over reports no score and the ranklist click shows no
		// board.
		Assert.Empty(PlayGamesPlatform.Instance.Scores);
		Run("click RanklistButton");
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("ShowLeaderboardUI"));
		PlayGamesPlatform.SignInFails = false;
		// Once sign-in works, the click signs in, shows the board for the last mode (here Reverse)
		// and resets the fail count from 2 to 0.
		PlayerPrefs.SetInt("LEADERBOARD_FAIL_TIME", 2);
		Run("click RanklistButton");
		Assert.True(Logged("ShowLeaderboardUI LEADERBOARD_REVERSE_MODE_ID"));
		Assert.Equal(0, PlayerPrefs.GetInt("LEADERBOARD_FAIL_TIME"));
		Run("click RanklistButton");
		Assert.Equal(2, Engine.Log.Count(l => l == "ShowLeaderboardUI LEADERBOARD_REVERSE_MODE_ID"));
		// The later click shows the board again, and two successful sign-ins are logged in all.
		Assert.Equal(2, Engine.Log.Count(l => l.StartsWith("Authenticate signed in")));
	}

	[Fact]
	public void ThreeFailedSignInsStopTheAutomaticOneAndASuccessResetsTheCount() {
		PlayGamesPlatform.SignInFails = true;
		for (int i = 1; i <= 3; i++) {
			Restart();
			// Each start whose sign-in fails adds one to LEADERBOARD_FAIL_TIME, giving 1, 2 and 3.
			Assert.Equal(i, PlayerPrefs.GetInt("LEADERBOARD_FAIL_TIME"));
		}
		int mark = Engine.Log.Count;
		Restart();
		// At a count of 3, a start logs the limit and tries no sign-in at all.
		Assert.Contains("Fail 3 Times", Since(mark));
		Assert.DoesNotContain(Since(mark), l => l.StartsWith("Authenticate"));
		PlayGamesPlatform.SignInFails = false;
		// With the count set back to 2, a start that signs in resets it to 0.
		PlayerPrefs.SetInt("LEADERBOARD_FAIL_TIME", 2);
		Restart();
		Assert.Equal(0, PlayerPrefs.GetInt("LEADERBOARD_FAIL_TIME"));
	}

	[Fact]
	public void ReviewAdviceAndMoreReachTheirHelpersInTheDeviceLanguage() {
		Restart(SystemLanguage.Japanese);
		// The review helper is set up at start with the Japanese captions.
		Assert.Contains(Engine.Log, l => l.StartsWith("com.garlavio.review.ReviewPlugin.init(\"レビュー\"") && l.EndsWith("\"後で見る\")"));
		Run("click OptionButton");
		Run("click ReviewButton");
		Run("click AdviceButton");
		Run("click MoreButton");
		Assert.True(Logged("com.garlavio.review.ReviewPlugin.review()"));
		// Advice gets a mail address, a Japanese subject and a prompt.
		Assert.True(Logged("com.garlavio.advice.AdvicePlugin.advice(\"feedback@mail.example\", \"アドバイス\", \"あなたは タイルのゲーム のための提案があれば, ここに書いてください:\")"));
		Assert.True(Logged("com.garlavio.more.MorePlugin.more()"));
		Assert.True(Logged("com.flurry.android.FlurryAgent.logEvent(\"Review\")"));
		Assert.True(Logged("com.flurry.android.FlurryAgent.logEvent(\"Advice\")"));
		Assert.True(Logged("com.flurry.android.FlurryAgent.logEvent(\"More\")"));
	}

	[Fact]
	public void AdButtonOpensTheStoreOnceAndStaysHiddenOnLaterStarts() {
		Run("click OptionButton");
		Run("click AdButton");
		// The store is opened and the ad button hidden; after a restart it stays hidden while the
		// rest of the option panel shows.
		Assert.True(Logged("OpenURL http://play.google.com/store/apps/details?id=com.example.sampleapp"));
		Assert.Null(Active("AdButton"));
		Restart();
		Run("click OptionButton");
		Assert.Null(Active("AdButton"));
		Assert.NotNull(Active("ResumeButton"));
	}

	[Fact]
	public void AlertAndAnalyticsReachTheDeviceButNotFromTheMacEditor() {
		AlertPlugin.alert("Title", "Message", "OK");
		Assert.Equal("com.garlavio.alert.AlertPlugin.alert(\"Title\", \"Message\", \"OK\")", Engine.Log.Last());
		FlurryPlugin.endSession();
		// Off the editor, the alert and end-session calls go straight to the Android side.
		Assert.Equal("com.flurry.android.FlurryAgent.onEndSession(com.unity3d.player.UnityPlayer.currentActivity)", Engine.Log.Last());
		// On the Mac editor platform, the analytics start, event and end calls write nothing.
		Application.platform = RuntimePlatform.OSXEditor;
		int mark = Engine.Log.Count;
		FlurryPlugin.startSession();
		FlurryPlugin.logEvent("Event");
		FlurryPlugin.endSession();
		Assert.Empty(Since(mark));
	}

	[Fact]
	public void SocialButtonsPlayTheClickAndLogTheirEvent() {
		Run("click ClassicButton");
		GameOver();
		// Score shares live on the game-over panel and plain shares on the pause panel. Each click
		// plays at volume 1 because the first game start turned sound on.
		foreach (string name in new[] { "FacebookScore", "TwitterScore", "SinaWeiboScore" }) {
			Run("click " + name + "Button");
			Assert.True(Logged("com.flurry.android.FlurryAgent.logEvent(\"" + name + "\")"));
			Assert.Equal(1f, Active(name + "Button").GetComponent<AudioSource>().lastOneShotVolume);
		}
		Run("click PauseButton");
		foreach (string name in new[] { "Facebook", "Twitter", "SinaWeibo" }) {
			Run("click " + name + "Button");
			Assert.True(Logged("com.flurry.android.FlurryAgent.logEvent(\"" + name + "\")"));
			Assert.Equal(1f, Active(name + "Button").GetComponent<AudioSource>().lastOneShotVolume);
		}
	}

	[Fact]
	public void GroundPiecesScrollLeapfrogWithANewBlockAndStopAtGameOver() {
		GameObject ground = new GameObject("Ground");
		RowScript rowScript = ground.AddComponent<RowScript>();
		rowScript.ground1 = Piece("Ground1", ground, 0);
		rowScript.ground2 = Piece("Ground2", ground, 2048);
		// Each one-second frame moves a piece 1200 units left: 0 goes to -1200 and 2048 to 848.
		Engine.Frame(1);
		Assert.Equal(-1200f, rowScript.ground1.transform.localPosition.x);
		Assert.Equal(848f, rowScript.ground2.transform.localPosition.x);
		Engine.Frame(1);
		// On the next frame, ground2 reaches -352, while ground1, which would be at -2400, jumps
		// ahead by 4096 to 1696, 2048 to the right of ground2. Its block and trigger are then
		// switched on.
		Assert.Equal(-352f + 2048, rowScript.ground1.transform.localPosition.x);
		Transform block = rowScript.ground1.transform.Find("Block");
		Transform trigger = rowScript.ground1.transform.Find("ScoreTrigger");
		Assert.True(block.gameObject.activeSelf && trigger.gameObject.activeSelf);
		// The block has a random x within 700 and a height scale of 3 to 7; the score trigger
		// shares its x, at height 324.
		Assert.InRange(block.localPosition.x, -700f, 700f);
		Assert.Equal(block.localPosition.x, trigger.localPosition.x);
		Assert.Equal(324f, trigger.localPosition.y);
		Assert.InRange(block.localScale.y, 3f, 7f);
		// With IS_GAME_OVER set, the pieces stop, and ground2 stays at -352.
		PlayerPrefs.SetInt("IS_GAME_OVER", 1);
		Engine.Frame(1);
		Assert.Equal(-352f, rowScript.ground2.transform.localPosition.x);
	}

	static GameObject Piece(string name, GameObject parent, float x) {
		// The row script finds Block and ScoreTrigger by name; they start inactive so the checks
		// can see the script turn them on.
		GameObject piece = new GameObject(name);
		piece.transform.parent = parent.transform;
		piece.transform.localPosition = new Vector3(x, 0, 0);
		foreach (string child in new[] { "Block", "ScoreTrigger" }) {
			GameObject go = new GameObject(child);
			go.transform.parent = piece.transform;
			go.SetActive(false);
		}
		return piece;
	}

	[Fact]
	public void BackgroundScalesToTheScreenAspect() {
		Assert.Equal(0.75f, Active("Background").transform.localScale.x, 3);
		// The default start scales the background to 0.75 across, and restarting at 1536 by 2048
		// pixels gives a y scale of 1.
		Game.Start(SystemLanguage.English, 1536, 2048);
		Assert.Equal(1f, Active("Background").transform.localScale.y, 3);
	}
}
