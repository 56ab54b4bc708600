/*
 * Plays each game mode through Open, which answers the review query so that locked modes open,
 * then taps through Play's helpers. Results are read from labels, prefs, the scores kept by
 * PlayGamesPlatform and the log. Rules shared by several modes run as theories over them; the
 * other tests check one mode's own ending, scoring, timing or tile behaviour.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class ModeTests : Play {
	static void Open(string mode) {
		// Answering 1 to the review query unlocks modes; the locked-mode theory below skips this
		// and sees the menu stay.
		AndroidJavaObject.Answers[Reviewed] = 1;
		Run("click " + mode + "Button");
		Assert.NotNull(Active(mode + "GamePanel"));
		Assert.Equal(mode + " Mode", Text("ModeLabel"));
		Assert.True(Logged("com.garlavio.ad.AdPlugin.showAd()"));
	}

	static long Reported(string mode) {
		// Builds the board key from the mode, e.g. Relay gives LEADERBOARD_RELAY_MODE_ID.
		return PlayGamesPlatform.Instance.Scores["LEADERBOARD_" + mode.ToUpper() + "_MODE_ID"];
	}

	[Theory]
	[InlineData("Arcade")]
	[InlineData("Zen")]
	[InlineData("Relay")]
	[InlineData("Bomb")]
	[InlineData("Lightning")]
	[InlineData("Double")]
	[InlineData("Reverse")]
	[InlineData("Frozen")]
	[InlineData("Fire")]
	public void BlackScoresAndWhiteEndsTheGame(string mode) {
		Open(mode);
		GameObject row = CurrentRow();
		// Tap returns how many black tiles it touched, so score counts tiles hit, not calls.
		int score = Tap() + Tap();
		Assert.Contains(Tiles(row), t => t.tileType == TileType.Green);
		Assert.DoesNotContain(Tiles(row), t => t.tileType == TileType.Black);
		Tap(TileType.White);
		Assert.NotNull(Active("GameOverPanel"));
		// The white tap leaves a red tile somewhere on the board.
		Assert.Contains(Game.Rows().SelectMany(Tiles), t => t.tileType == TileType.Red);
		Assert.Equal(1, PlayerPrefs.GetInt("IS_GAME_OVER"));
		Assert.Equal(score, PlayerPrefs.GetInt("SCORE"));
		Assert.Equal(score, PlayerPrefs.GetInt(mode.ToUpper() + "_BEST_SCORE"));
		Assert.Equal(score, Reported(mode));
		// Among Play and Stop lines, the last one must be a stop.
		Assert.StartsWith("Stop", Engine.Log.Last(line => line.StartsWith("Play") || line.StartsWith("Stop")));
	}

	[Theory]
	[InlineData("Arcade", 1030)]
	[InlineData("Bomb", 1030)]
	[InlineData("Double", 1030)]
	[InlineData("Fire", 1030)]
	[InlineData("Frozen", 1030)]
	[InlineData("Lightning", 1020)]
	[InlineData("Reverse", 1030)]
	public void RowsScrollFasterAndAMissedBlackEndsTheGame(string mode, float faster) {
		Open(mode);
		// Reverse judges the first row of the board; the other modes judge the last.
		Assert.Same(mode == "Reverse" ? Game.Rows().First() : Game.Rows().Last(), CurrentRow());
		int score = Tap();
		GameObject row = Game.Rows()[0];
		float y = row.transform.localPosition.y;
		Run("wait " + Game.FrameTime);
		// Right after the first tap, one frame moves a row 1000/60, about 16.67 units. After 0.6 s
		// more it moves faster/60: about 17.17 for 1030, or 17.00 for Lightning's 1020, checked to
		// two decimals.
		Assert.Equal(1000f / 60, y - row.transform.localPosition.y, 2);
		Run("wait 0.6");
		y = row.transform.localPosition.y;
		Run("wait " + Game.FrameTime);
		Assert.Equal(faster / 60, y - row.transform.localPosition.y, 2);
		Assert.Null(Active("GameOverPanel"));
		// With no further taps, a black row scrolls past and ends the game within the next second.
		Run("wait 1");
		Assert.NotNull(Active("GameOverPanel"));
		GameObject missed = Game.Rows().Last(r => Tiles(r).Any(t => t.tileType == TileType.Red));
		// The missed row is the last one holding a red tile, and its screen height is still above
		// 0.
		Assert.True(Game.ScreenY(missed) > 0);
		Assert.Equal(score, PlayerPrefs.GetInt("SCORE"));
	}

	[Fact]
	public void ClassicEndsWithSucceedAfterFiftyTilesAndKeepsTheBestTime() {
		Open("Classic");
		// Fifty black taps finish Classic with Succeed and a full progress bar.
		for (int i = 0; i < 50; i++) Tap();
		Assert.Equal("Succeed", Text("GameOverLabel"));
		Assert.Equal(1f, Active("Progress").transform.localScale.x);
		float best = PlayerPrefs.GetFloat("CLASSIC_BEST_RECORD");
		Assert.True(best > 0);
		// The time shows with three decimals and a double quote. SCORE and the board take it in
		// milliseconds rounded up, so 12.3451 s shows 12.345 and scores 12346.
		Assert.Equal(best.ToString("f3") + "\"", Text("ScoreLabel"));
		Assert.Equal(Mathf.CeilToInt(best * 1000), PlayerPrefs.GetInt("SCORE"));
		Assert.Equal(Mathf.CeilToInt(best * 1000), Reported("Classic"));
		Assert.DoesNotContain(Game.Rows(), row => Tiles(row).Any(t => t.tileType == TileType.Black));
	}

	[Fact]
	public void ClassicWhiteTileEndsItEarlyWithNoBest() {
		Open("Classic");
		Tap();
		Tap(TileType.White);
		Assert.Equal("Game Over", Text("GameOverLabel"));
		// A white tap before fifty leaves the best record at 0.
		Assert.Equal(0f, PlayerPrefs.GetFloat("CLASSIC_BEST_RECORD"));
	}

	[Fact]
	public void ZenEndsAfterThirtySecondsWithTheCount() {
		Open("Zen");
		Tap();
		// The game must end between 29.8 and 30.1 seconds of waiting after the first tap, keeping
		// the count of 1.
		Run("wait 29.8");
		Assert.Null(Active("GameOverPanel"));
		Run("wait 0.3");
		Assert.NotNull(Active("GameOverPanel"));
		Assert.Equal(1, PlayerPrefs.GetInt("SCORE"));
	}

	[Fact]
	public void RushScoresItsSpeedAndKeepsTheBestRecord() {
		PlayerPrefs.SetFloat("RUSH_BEST_RECORD", 100);
		Open("Rush");
		Tap();
		Run("wait 0.5");
		// The label is a rate with a /s suffix; after one tap and half a second it reads about
		// 2.05 to 2.1.
		float speed = float.Parse(Text("ScoreLabel").Replace("/s", ""));
		Assert.InRange(speed, 2.05f, 2.1f);
		Tap(TileType.White);
		Assert.NotNull(Active("GameOverPanel"));
		// SCORE holds that speed times 1000, so 2.07/s is 2070.
		Assert.InRange(PlayerPrefs.GetInt("SCORE"), 2050, 2100);
		Assert.Equal(PlayerPrefs.GetInt("SCORE"), Reported("Rush"));
		// A stored record of 100 is not replaced by a speed near 2. With the record set to 0
		// below, the next run writes SCORE / 1000.
		Assert.Equal(100f, PlayerPrefs.GetFloat("RUSH_BEST_RECORD"));
		PlayerPrefs.SetFloat("RUSH_BEST_RECORD", 0);
		Run("click RetryButton");
		Tap();
		Tap(TileType.White);
		Assert.Equal(PlayerPrefs.GetInt("SCORE") / 1000f, PlayerPrefs.GetFloat("RUSH_BEST_RECORD"), 2);
	}

	[Fact]
	public void RelayRestartsTheClockEveryFiftyTilesAndEndsOnTimeOut() {
		Open("Relay");
		// The info text is the localized string for the mode's rules, looked up by its English
		// key.
		Assert.Equal(LocalizationPlugin.getLocalString("Tap the lowest black tiles\nGet 50 ones in 10\", then you will get more 10\" for another 50 tiles...\nDon't tap any other tile"), Text("InfoLabel"));
		Run("wait 0.5");
		for (int i = 0; i < 50; i++) Tap();
		// The fifty taps refill the clock, so 9.5 s later the game is still on; one more second
		// ends it as Time Out with 50.
		Run("wait 9.5");
		Assert.Null(Active("GameOverPanel"));
		Run("wait 1");
		Assert.Equal("Time Out", Text("GameOverLabel"));
		Assert.Equal("50", Text("ScoreLabel"));
		Assert.Equal(50, Reported("Relay"));
	}

	[Fact]
	public void RelayLabelsFollowTheDeviceLanguage() {
		Restart(SystemLanguage.ChineseSimplified);
		Run("click RelayButton");
		Assert.Equal("接力模式", Text("ModeLabel"));
		Assert.StartsWith("点击屏幕最下方的黑块儿\n在10\"内", Text("InfoLabel"));
	}

	[Fact]
	public void BombTakesAnyRowByItsHeightAndARedBombEndsTheGame() {
		Open("Bomb");
		GameObject[] rows = Game.Rows();
		GameObject second = rows[rows.Length - 2];
		int column = System.Array.FindIndex(Tiles(second), t => t.tileType == TileType.Black);
		// Touch x is the middle of the black column in a four-column row, e.g. column 2 gives 2.5
		// * width / 4. Touch y is the second-lowest row's height, which Bomb accepts even though
		// that row is not the lowest.
		Run("touch " + (column + 0.5f) * Screen.width / 4 + " " + Game.ScreenY(second));
		Assert.Equal(TileType.Green, Tiles(second)[column].tileType);
		Assert.Equal("1", Text("ScoreLabel"));
		GameObject bottom = rows[rows.Length - 1];
		// Setting a tile red by hand makes it a bomb; touching it at x 10, inside column 0, ends
		// the game.
		Tiles(bottom)[0].tileType = TileType.Red;
		Run("touch 10 " + Game.ScreenY(bottom));
		Assert.NotNull(Active("GameOverPanel"));
	}

	[Fact]
	public void DoubleRowIsDoneWhenBothBlacksAreTouched() {
		Open("Double");
		Assert.Equal(2, Tap());
		Assert.Equal("2", Text("ScoreLabel"));
		GameObject row = CurrentRow();
		TileScript[] tiles = Tiles(row);
		int first = System.Array.FindIndex(tiles, t => t.tileType == TileType.Black);
		// The first black tile is touched at a fixed y of 100, and the row stays current with one
		// black left. The label reaching 4 after one more tap shows that both touches scored.
		Run("touch " + (first + 0.5f) * Screen.width / 4 + " 100");
		Assert.Same(row, CurrentRow());
		Assert.Equal(1, Tap());
		Assert.Equal("4", Text("ScoreLabel"));
		Assert.NotSame(row, CurrentRow());
	}

	[Fact]
	public void FrozenBlackTakesTwoTapsAndScoresTwice() {
		Open("Frozen");
		TileScript black = Tiles(CurrentRow()).First(t => t.tileType == TileType.Black);
		black.isFrozen = true;
		// The first tap only thaws the tile: it stays black, loses the flag and hides its Frozen
		// child.
		Tap();
		Assert.Equal(TileType.Black, black.tileType);
		Assert.False(black.isFrozen);
		Assert.False(black.transform.Find("Frozen").gameObject.activeSelf);
		Tap();
		Assert.Equal(TileType.Green, black.tileType);
		Assert.Equal("2", Text("ScoreLabel"));
	}

	[Fact]
	public void FireHasSixColumnsAndEightRows() {
		Open("Fire");
		Assert.Equal(8, Game.Rows().Length);
		Assert.All(Game.Rows(), row => Assert.Equal(6, row.transform.childCount));
		// Six columns make a wider row, with the sixth tile's x at 480 within 0.1.
		Assert.Equal(480, Tiles(Game.Rows()[0])[5].transform.localPosition.x, 1);
		// Eight taps give a score of 8.
		for (int i = 0; i < 8; i++) Tap();
		Assert.Equal("8", Text("ScoreLabel"));
	}

	[Fact]
	public void LightningMaskDarkensAfterTwoSecondsAndBlinksEveryFive() {
		Open("Lightning");
		// Times are cumulative play from the mode opening: no mask at 1.8 s, partly dark around 3
		// s, clear at 5 s and partly dark again at 7.5 s. The game is still running at the end
		// because PlayFor keeps tapping.
		PlayFor(1.8f);
		Assert.Null(Active("LightningMask"));
		PlayFor(1.2f);
		UITexture mask = Active("LightningMask").GetComponent<UITexture>();
		Assert.InRange(mask.alpha, 0.2f, 0.8f);
		PlayFor(2f);
		Assert.Equal(0f, mask.alpha);
		PlayFor(2.5f);
		Assert.InRange(mask.alpha, 0.01f, 0.9f);
		Assert.Null(Active("GameOverPanel"));
	}

	[Theory]
	[InlineData("Lightning")]
	[InlineData("Frozen")]
	[InlineData("Fire")]
	public void LockedModesAskForAReviewAndOpenNothing(string mode) {
		Run("click " + mode + "Button");
		Assert.NotNull(Active("MenuPanel"));
		Assert.Null(Active(mode + "GamePanel"));
		// No mode is stored, and the review prompt is logged instead.
		Assert.Equal("", PlayerPrefs.GetString("GAME_MODE"));
		Assert.True(Logged("com.garlavio.promoteReview.PromoteReviewPlugin.promoteReview(\"Unlock\", \"Give us 5 stars good review, unlock all game modes?\", \"Yes\", \"No\")"));
	}
}
