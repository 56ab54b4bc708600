using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh level 0 with cleared prefs and logs, and drives the example's scene by its commands.</summary>
public abstract class Play {
	public const string Reviewed = "com.garlavio.promoteReview.PromoteReviewPlugin.isPromoteReviewed";

	protected Play() {
		Engine.Reset();
		Game.Start();
	}

	protected static string Run(string command) {
		return Game.Run(command);
	}

	protected static void Restart(SystemLanguage language = SystemLanguage.English) {
		Game.Start(language);
	}

	protected static GameObject Active(string name) {
		return GameObject.Find(name);
	}

	protected static string Text(string name) {
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	protected static bool Logged(string line) {
		return Engine.Log.Contains(line);
	}

	protected static TileScript[] Tiles(GameObject row) {
		return Enumerable.Range(0, row.transform.childCount).Select(i => row.transform.GetChild(i).GetComponent<TileScript>()).ToArray();
	}

	/// <summary>The row whose tiles the game script judges next.</summary>
	protected static GameObject CurrentRow() {
		MonoBehaviour script = Engine.Active().First(go => go.name.EndsWith("GamePanel")).GetComponent<MonoBehaviour>();
		return (GameObject)script.GetType().GetField("currentRow", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script);
	}

	/// <summary>Touches, in one frame, the tiles of that type in the current row; answers how many. As a player
	/// would, it first waits for a row that the tweens are still bringing in to get its black tile.</summary>
	protected static int Tap(TileType type = TileType.Black) {
		for (int i = 0; i < 30 && !Tiles(CurrentRow()).Any(t => t.tileType == type); i++) Run("wait " + Game.FrameTime);
		GameObject row = CurrentRow();
		TileScript[] tiles = Tiles(row);
		int[] columns = Enumerable.Range(0, tiles.Length).Where(i => tiles[i].tileType == type).ToArray();
		if (type != TileType.Black) columns = columns.Take(1).ToArray();
		Run("touch " + string.Join(" ", columns.Select(i => (i + 0.5f) * Screen.width / tiles.Length + " " + Game.ScreenY(row))));
		return columns.Length;
	}

	/// <summary>Keeps tapping the black tiles as they come, for about that many seconds of play.</summary>
	protected static void PlayFor(float seconds) {
		for (float end = Time.time + seconds; Time.time < end - 0.05f; ) {
			if (Tiles(CurrentRow()).Any(t => t.tileType == TileType.Black)) Tap();
			Run("wait 0.05");
		}
	}

	protected static void GameOver() {
		Tap();
		Tap(TileType.White);
		Assert.NotNull(Active("GameOverPanel"));
	}
}
