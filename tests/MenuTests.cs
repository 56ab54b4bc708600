/*
 * Checks the menu scene right after start: the layout of its twelve buttons, the helpers started
 * up front, and that a game panel named in prefs opens in place of the menu.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void TwelveButtonsFillAThreeByFourGrid() {
		string[] buttons = Scene.Modes.Append("Option").ToArray();
		for (int i = 0; i < 12; i++) {
			GameObject go = Active(buttons[i] + "Button");
			// Integer division picks the grid row: i = 4 gives x = (1 - 1) * 384 = 0 and y = (1.5
			// - 1) * 512 = 256, and i = 11 gives x = 384 and y = -768.
			Assert.Equal((i % 3 - 1) * 384f, go.transform.localPosition.x);
			Assert.Equal((1.5f - i / 3) * 512f, go.transform.localPosition.y);
			Assert.Equal(384, go.GetComponent<UITexture>().width);
			Assert.Equal(512, go.GetComponent<UITexture>().height);
		}
	}

	[Fact]
	public void StartUpStartsAnalyticsReviewPlayGamesAndTheInterstitial() {
		Assert.True(Logged("com.flurry.android.FlurryAgent.onStartSession(com.unity3d.player.UnityPlayer.currentActivity, \"YOUR_FLURRY_API_KEY\")"));
		Assert.True(Logged("new com.garlavio.review.ReviewPlugin()"));
		Assert.Same(PlayGamesPlatform.Instance, Social.Active);
		Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
		Assert.True(Logged("com.garlavio.ad.AdPlugin.loadInterstitialAd()"));
	}

	[Fact]
	public void GamePanelSetBeforeTheSceneLoadsOpensThatPanel() {
		PlayerPrefs.SetString("GAME_MODE", "Zen");
		PlayerPrefs.SetString("GAME_PANEL", "ZenGamePanel");
		Restart();
		Assert.Null(Active("MenuPanel"));
		Assert.NotNull(Active("ZenGamePanel"));
		Assert.Equal("Zen Mode", Text("ModeLabel"));
		// The pref is cleared after it has opened the panel.
		Assert.Equal("", PlayerPrefs.GetString("GAME_PANEL"));
	}
}
