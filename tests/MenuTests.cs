using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Theory]
	[InlineData("ClassicButton", -384, 768)]
	[InlineData("ZenButton", 384, 768)]
	[InlineData("RushButton", -384, 256)]
	[InlineData("FireButton", 0, -768)]
	[InlineData("OptionButton", 384, -768)]
	public void ButtonsFillAThreeByFourGrid(string button, float x, float y) {
		GameObject go = Active(button);
		Assert.Equal(x, go.transform.localPosition.x);
		Assert.Equal(y, go.transform.localPosition.y);
		Assert.Equal(384, go.GetComponent<UITexture>().width);
		Assert.Equal(512, go.GetComponent<UITexture>().height);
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
		Assert.Equal("", PlayerPrefs.GetString("GAME_PANEL"));
	}
}
