// Unity's part for the console: loads level 0, runs the frames, hands clicks and touches to the scripts and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Game {
	public const float FrameTime = 1f / 60f;
	static int printed;

	/// <summary>Fills the layer table, registers and loads level 0, and runs its first frames.</summary>
	public static string Start(SystemLanguage language = SystemLanguage.English, int width = 1080, int height = 1920) {
		LayerMask.layerNames[8] = "GameLayer";
		LayerMask.layerNames[9] = "UILayer";
		LayerMask.layerNames[10] = "OptionLayer";
		LayerMask.layerNames[11] = "GameOverLayer";
		Application.systemLanguage = language;
		Screen.width = width;
		Screen.height = height;
		printed = 0;
		Engine.Levels[0] = Scene.Build;
		Engine.LoadLevel(0);
		Settle();
		return Print();
	}

	/// <summary>Runs one command: click NAME, touch X Y [X Y ...], or wait SECONDS; answers the screen.</summary>
	public static string Run(string command) {
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		if (words[0] == "click" && words.Length == 2) {
			Click(words[1]);
		} else if (words[0] == "touch" && words.Length > 1 && words.Length % 2 == 1) {
			Input.touches = Enumerable.Range(0, words.Length / 2).Select(i => new Touch {
				position = new Vector2(Number(words[2 * i + 1]), Number(words[2 * i + 2])),
				phase = TouchPhase.Began }).ToArray();
			Engine.Frame(FrameTime);
			Settle();
		} else if (words[0] == "wait" && words.Length == 2) {
			for (int i = (int)Math.Round(Number(words[1]) / FrameTime); i > 0; i--) Engine.Frame(FrameTime);
		} else {
			Engine.Log.Add("unknown command: " + command);
		}
		return Print();
	}

	/// <summary>OnClick to the active object of that name, when its layer takes events now.</summary>
	static void Click(string name) {
		GameObject go = GameObject.Find(name);
		UICamera uiCamera = go == null ? null : NGUITools.FindCameraForLayer(go.layer).GetComponent<UICamera>();
		if (go == null) {
			Engine.Log.Add("no active " + name);
		} else if ((uiCamera.eventReceiverMask.value & (1 << go.layer)) == 0) {
			Engine.Log.Add(name + " takes no events now");
		} else {
			go.SendMessage("OnClick");
			Settle();
		}
	}

	/// <summary>Runs frames until nothing new starts and no level loads.</summary>
	static void Settle() {
		for (int i = 0; i < 10 && Engine.Frame(FrameTime); i++) {
		}
	}

	static float Number(string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>The screen y of an object of the UI root, whose 2048 units span the screen's height.</summary>
	public static float ScreenY(GameObject go) {
		return Screen.height / 2f + go.transform.position.y * Screen.height / 2048f;
	}

	public static GameObject Root() {
		return Engine.Roots.First(go => go.name == "UI Root");
	}

	/// <summary>The active game panel's rows, from top to bottom.</summary>
	public static GameObject[] Rows() {
		GameObject panel = Engine.Active().FirstOrDefault(go => go.name.EndsWith("GamePanel"));
		if (panel == null) return new GameObject[0];
		return Enumerable.Range(0, panel.transform.childCount).Select(i => panel.transform.GetChild(i).gameObject)
			.OrderByDescending(row => row.transform.position.y).ToArray();
	}

	static string Print() {
		StringBuilder screen = new StringBuilder();
		Transform root = Root().transform;
		screen.AppendLine("panels: " + string.Join(" ", Engine.Active().Where(go => go.transform.parent == root && go.name.EndsWith("Panel")).Select(go => go.name)));
		foreach (GameObject go in Engine.Active()) {
			UILabel label = go.GetComponent<UILabel>();
			if (label != null) screen.AppendLine("  " + go.transform.parent.gameObject.name + "/" + go.name + ": " + label.text.Replace("\n", " / "));
		}
		foreach (GameObject row in Rows()) {
			string tiles = string.Join(" ", Enumerable.Range(0, row.transform.childCount).Select(i => row.transform.GetChild(i).GetComponent<TileScript>())
				.Select(tile => tile.tileType.ToString()[0] + (tile.isFrozen ? "*" : "")));
			screen.AppendLine("  row y=" + Math.Round(ScreenY(row)) + ": " + tiles);
		}
		foreach (string line in Engine.Log.Skip(printed)) screen.AppendLine("  log: " + line);
		printed = Engine.Log.Count;
		return screen.ToString();
	}
}
