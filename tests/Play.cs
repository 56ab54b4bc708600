using System.Linq;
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

	/// <summary>The lowest row that still holds a black tile.</summary>
	protected static GameObject LowestBlackRow() {
		return Game.Rows().Last(row => Tiles(row).Any(t => t.tileType == TileType.Black));
	}

	/// <summary>Touches, in one frame, the tiles of that type in the lowest row with a black tile; answers how many.</summary>
	protected static int Tap(TileType type = TileType.Black) {
		GameObject row = LowestBlackRow();
		TileScript[] tiles = Tiles(row);
		int[] columns = Enumerable.Range(0, tiles.Length).Where(i => tiles[i].tileType == type).ToArray();
		if (type != TileType.Black) columns = columns.Take(1).ToArray();
		Run("touch " + string.Join(" ", columns.Select(i => (i + 0.5f) * Screen.width / tiles.Length + " " + Game.ScreenY(row))));
		return columns.Length;
	}

	/// <summary>Keeps tapping the black tiles as they come, for about that many seconds of play.</summary>
	protected static void PlayFor(float seconds) {
		for (float end = Time.time + seconds; Time.time < end - 0.05f; ) {
			if (Game.Rows().Any(row => Tiles(row).Any(t => t.tileType == TileType.Black))) Tap();
			Run("wait 0.05");
		}
	}

	protected static void GameOver() {
		Tap();
		Tap(TileType.White);
		Assert.NotNull(Active("GameOverPanel"));
	}
}
