/*
 * Drives whole play sessions through the shared Play base, which resets the engine and starts the
 * scene before each test, then judges the app by its active objects, label texts, prefs and the
 * engine's log of native and audio calls. The tests cover retry and home after a game over, how
 * often the interstitial shows, pause and resume, the sound toggle, and when background music
 * starts and stops.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AroundTests : Play {
	static int Count(string line) {
		// Counts exact matches in the log, where Logged only says whether a line is there at all;
		// the ad calls repeat, so the count is what matters.
		return Engine.Log.Count(l => l == line);
	}

	[Fact]
	public void RetryReopensTheLastModeAndHomeShowsTheMenu() {
		Run("click ArcadeButton");
		GameOver();
		Run("click RetryButton");
		Assert.NotNull(Active("ArcadeGamePanel"));
		Assert.Null(Active("MenuPanel"));
		Assert.Equal("0", Text("ScoreLabel"));
		// One hide comes from the retry, and the two shows come from the two game starts: opening
		// Arcade, then retrying it. Home later adds the second hide.
		Assert.Equal(1, Count("com.garlavio.ad.AdPlugin.hideAd()"));
		Assert.Equal(2, Count("com.garlavio.ad.AdPlugin.showAd()"));
		Assert.True(Logged("com.flurry.android.FlurryAgent.logEvent(\"Retry\")"));
		GameOver();
		Run("click HomeButton");
		Assert.NotNull(Active("MenuPanel"));
		Assert.Null(Active("ArcadeGamePanel"));
		Assert.Equal(2, Count("com.garlavio.ad.AdPlugin.hideAd()"));
	}

	[Fact]
	public void EveryFifthGameOverShowsTheInterstitial() {
		Run("click ZenButton");
		for (int i = 1; i <= 6; i++) {
			GameOver();
			// The log count is cumulative, so it stays 0 for game overs one to four, becomes 1 at
			// the fifth and is still 1 at the sixth.
			Assert.Equal(i < 5 ? 0 : 1, Count("com.garlavio.ad.AdPlugin.showInterstitialAd()"));
			Run("click RetryButton");
		}
	}

	[Fact]
	public void RetryWithNoModeChosenLeavesGamePanelAsItWas() {
		PlayerPrefs.SetString("GAME_PANEL", "ZenGamePanel");
		Restart();
		GameOver();
		// The pref is changed after the scene has started, so the retry below shows that the panel
		// is read from GAME_PANEL when the button is clicked.
		PlayerPrefs.SetString("GAME_PANEL", "DoubleGamePanel");
		Run("click RetryButton");
		Assert.NotNull(Active("DoubleGamePanel"));
	}

	[Fact]
	public void PauseFreezesTheGameAndResumeUndoesIt() {
		Run("click ArcadeButton");
		Tap();
		Run("click PauseButton");
		Assert.NotNull(Active("OptionPanel"));
		Assert.Equal(0f, Time.timeScale);
		// While paused, the camera takes events only on OptionLayer, which is why the second
		// PauseButton click below is logged as ignored.
		Assert.Equal(1 << LayerMask.NameToLayer("OptionLayer"), Active("Camera").GetComponent<UICamera>().eventReceiverMask.value);
		Assert.StartsWith("Pause Music", Engine.Log.Last());
		float y = Game.Rows()[0].transform.localPosition.y;
		// A second of waiting with timeScale at 0 must leave the first row where it was.
		Run("wait 1");
		Assert.Equal(y, Game.Rows()[0].transform.localPosition.y);
		Run("click PauseButton");
		Assert.True(Logged("PauseButton takes no events now"));
		Run("click ResumeButton");
		Assert.Null(Active("OptionPanel"));
		Assert.Equal(1f, Time.timeScale);
		// Resume restores the mask to bits 8, 9 and 11: 256 + 512 + 2048 = 2816.
		Assert.Equal(1 << 8 | 1 << 9 | 1 << 11, Active("Camera").GetComponent<UICamera>().eventReceiverMask.value);
		Assert.StartsWith("Play Music", Engine.Log.Last(l => l.StartsWith("Play") || l.StartsWith("Pause")));
		Assert.True(Logged("com.flurry.android.FlurryAgent.logEvent(\"Resume\")"));
		// The row now sits more than one unit lower than it did while paused, so scrolling went on
		// after resume.
		Assert.True(y > Game.Rows()[0].transform.localPosition.y + 1);
	}

	[Fact]
	public void ResumeKeepsTimeFrozenAfterGameOverAndStartsNoMusicBeforePlay() {
		// Opening options from the menu and resuming sets timeScale to 1 but starts no music,
		// since no game has been played.
		Run("click OptionButton");
		Run("click ResumeButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Play"));
		Run("click ClassicButton");
		GameOver();
		Run("click PauseButton");
		Run("click ResumeButton");
		// After a game over, resume keeps time stopped, and the single Play line is the one from
		// the Classic game's first tap.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, Engine.Log.Count(l => l.StartsWith("Play")));
	}

	[Fact]
	public void SoundTogglesItsPrefAndLabelAndSetsTheClickVolume() {
		Restart(SystemLanguage.ChineseSimplified);
		Run("click OptionButton");
		Assert.Equal("音效: 关", Active("SoundButton").transform.GetChild(0).GetComponent<UILabel>().text);
		// Prefs start empty, so SOUND reads 0: the label shows off and the option click plays at
		// volume 0.
		Assert.Equal(0f, Active("OptionButton").GetComponent<AudioSource>().lastOneShotVolume);
		Run("click SoundButton");
		// Each click flips SOUND between 0 and 1, and the click sound follows the new value.
		Assert.Equal(1f, PlayerPrefs.GetFloat("SOUND"));
		Assert.Equal("音效: 开", Active("SoundButton").transform.GetChild(0).GetComponent<UILabel>().text);
		Assert.Equal(1f, Active("SoundButton").GetComponent<AudioSource>().lastOneShotVolume);
		Run("click SoundButton");
		Assert.Equal(0f, PlayerPrefs.GetFloat("SOUND"));
		Assert.Equal(0f, Active("SoundButton").GetComponent<AudioSource>().lastOneShotVolume);
	}

	[Fact]
	public void FirstGameStartEverTurnsSoundOn() {
		Run("click ClassicButton");
		// With fresh prefs, the first game start writes SOUND 1. After SOUND is reset to 0 and the
		// scene restarted, a second start leaves the 0 in place.
		Assert.Equal(1f, PlayerPrefs.GetFloat("SOUND"));
		PlayerPrefs.SetFloat("SOUND", 0);
		Restart();
		Run("click ClassicButton");
		Assert.Equal(0f, PlayerPrefs.GetFloat("SOUND"));
	}

	[Fact]
	public void MusicStartsAtTheFirstTapAtSoundVolumeAndStopsAtGameOver() {
		// Presetting IS_LOADED goes with keeping SOUND at 0.5 here, where the previous test shows
		// a fresh first start writing 1.
		PlayerPrefs.SetInt("IS_LOADED", 1);
		PlayerPrefs.SetFloat("SOUND", 0.5f);
		Run("click ZenButton");
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Play"));
		Tap();
		// Music begins at the first tap, not when the mode opens; the name matches either of two
		// tracks, and the volume is the SOUND value.
		Assert.Matches("^Play Music[12] volume 0.5$", Engine.Log.Single(l => l.StartsWith("Play")));
		Assert.True(Active("Background").GetComponent<AudioSource>().isPlaying);
		Tap(TileType.White);
		// A white tap ends the game and stops the background source.
		Assert.False(Active("Background").GetComponent<AudioSource>().isPlaying);
	}
}
