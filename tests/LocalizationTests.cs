/*
 * Checks that share text and captions follow the device language: share strings through
 * LocalizationPlugin directly, button and game-over labels through a restart in each language, and
 * a label whose text no table holds.
 */
using UnityEngine;
using Xunit;

public class LocalizationTests : Play {
	[Fact]
	public void ShareScoreTextCarriesScoreAndModeForEachPlatformAndLanguage() {
		// The mode name comes from the GAME_MODE pref, while the score 42 is passed in.
		PlayerPrefs.SetString("GAME_MODE", "Zen");
		Assert.Equal("I just got 42 in Zen Mode of #GameOfTile !\nApp Store: http://itunes.apple.com/app/idYOUR_IOS_APP_ID\nGoogle Play: http://play.google.com/store/apps/details?id=com.garlavio.BlackTiles",
			LocalizationPlugin.getShareScoreString(42, LocalizationPlugin.SocialPlatform.Twitter));
		// Changing systemLanguage, with no restart, is enough for the next share string to switch
		// language.
		Application.systemLanguage = SystemLanguage.ChineseSimplified;
		Assert.StartsWith("我刚在 #方块游戏# 的禅模式中达到了 42 ，强烈推荐。", LocalizationPlugin.getShareScoreString(42, LocalizationPlugin.SocialPlatform.SinaWeibo));
	}

	[Theory]
	[InlineData(SystemLanguage.English, "Classic", "Game Over", 7)]
	[InlineData(SystemLanguage.ChineseSimplified, "经典", "游戏结束", 8)]
	[InlineData(SystemLanguage.ChineseTraditional, "經典", "遊戲結束", 8)]
	[InlineData(SystemLanguage.Japanese, "クラシック", "ゲームオーバー", 8)]
	public void CaptionsFollowTheDeviceLanguage(SystemLanguage language, string classic, string gameOver, int spacing) {
		Restart(language);
		UILabel label = Active("ClassicButton").transform.Find("Label").GetComponent<UILabel>();
		Assert.Equal(classic, label.text);
		// Letter spacing differs too: 7 for English and 8 for the three other languages.
		Assert.Equal(spacing, label.spacingX);
		Run("click ClassicButton");
		Tap(TileType.White);
		Assert.Equal(gameOver, Text("GameOverLabel"));
	}

	[Fact]
	public void KeyThatNoTableHoldsStaysAsItIs() {
		Restart(SystemLanguage.ChineseSimplified);
		GameObject go = new GameObject("Hello");
		go.AddComponent<UILabel>().text = "Hello";
		go.AddComponent<LocalizePlugin>();
		// One frame lets the localize component run on the label.
		Engine.Frame(Game.FrameTime);
		Assert.Equal("Hello", go.GetComponent<UILabel>().text);
	}
}
