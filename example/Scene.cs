// Level 0 of the game, built as Unity would load it from the scene file: UI root, camera, background, the menu, the eleven game panels, the UI, game-over and option panels, and the Tile and Row prefabs.
using System;
using UnityEngine;

public static class Scene {
	/// <summary>
	/// Each name is joined to "GamePanel", "GameScript" and "ButtonScript" to name a panel and two
	/// script classes found by reflection, so a new mode needs both classes. The menu buttons are
	/// added in this order.
	/// </summary>
	public static readonly string[] Modes = { "Classic", "Arcade", "Zen", "Rush", "Relay", "Bomb", "Lightning", "Double", "Reverse", "Frozen", "Fire" };
	/// <summary>
	/// One shared click clip and one shared error clip are handed to every button, the tile prefab
	/// and each game script.
	/// </summary>
	static readonly AudioClip click = new AudioClip("Click");
	static readonly AudioClip error = new AudioClip("Error");

	public static void Build() {
		GameObject root = Make("UI Root", null, 0);
		GameObject camera = Make("Camera", root, 0, typeof(Camera), typeof(UICamera));
		// OptionLayer is left out of the mask, so Game.Click answers "takes no events now" for
		// option-panel buttons until a script adds that bit. The camera keeps its culling mask of
		// -1, so NGUITools.FindCameraForLayer finds it for every layer.
		camera.GetComponent<UICamera>().eventReceiverMask.value = Layer("GameLayer") | Layer("UILayer") | Layer("GameOverLayer");
		GameObject background = Make("Background", root, 0, typeof(AudioSource), typeof(MusicScript), typeof(ScaleScript));
		background.GetComponent<MusicScript>().music1 = new AudioClip("Music1");
		background.GetComponent<MusicScript>().music2 = new AudioClip("Music2");
		GameObject menu = Make("MenuPanel", root, LayerMask.NameToLayer("UILayer"), typeof(StartScript));

		GameObject uiPanel = Make("UIPanel", root, LayerMask.NameToLayer("UILayer"));
		Label("ScoreLabel", uiPanel, "0", false);
		Label("BestLabel", uiPanel, "0", false);
		Label("ModeLabel", uiPanel, "", false);
		Label("InfoLabel", uiPanel, "", false);
		Make("Progress", uiPanel, uiPanel.layer, typeof(UITexture));
		// The option panel is made before PauseButton so that its OptionScript can be given the
		// panel right away.
		GameObject optionPanel = Make("OptionPanel", root, LayerMask.NameToLayer("OptionLayer"));
		Button("PauseButton", uiPanel, typeof(OptionScript), null).GetComponent<OptionScript>().optionPanel = optionPanel;
		GameObject lightningMask = Make("LightningMask", uiPanel, uiPanel.layer, typeof(UITexture));
		lightningMask.GetComponent<UITexture>().color = new Color(0, 0, 0, 0);
		// The mask starts inactive and fully transparent, and the whole UI panel stays hidden
		// until a game script turns it on.
		lightningMask.SetActive(false);
		uiPanel.SetActive(false);

		GameObject gameOverPanel = Make("GameOverPanel", root, LayerMask.NameToLayer("GameOverLayer"));
		Label("GameOverLabel", gameOverPanel, "Game Over", true);
		Button("RetryButton", gameOverPanel, typeof(RetryScript), "Retry");
		Button("HomeButton", gameOverPanel, typeof(HomeScript), "Home");
		Button("ShareScoreButton", gameOverPanel, typeof(ShareScoreButton), "Share");
		Button("RanklistButton", gameOverPanel, typeof(RanklistScript), "RANKLIST");
		Button("FacebookScoreButton", gameOverPanel, typeof(FacebookScoreScript), null);
		Button("TwitterScoreButton", gameOverPanel, typeof(TwitterScoreScript), null);
		Button("SinaWeiboScoreButton", gameOverPanel, typeof(SinaWeiboScoreScript), null);
		gameOverPanel.SetActive(false);

		Button("ResumeButton", optionPanel, typeof(ResumeScript), "Resume").GetComponent<ResumeScript>().optionPanel = optionPanel;
		// The sound button's caption is blank and has no LocalizePlugin, so its text comes from a
		// script.
		Label("Label", Button("SoundButton", optionPanel, typeof(SoundScript), null), "", false);
		Button("AdviceButton", optionPanel, typeof(AdviceScript), "Advice");
		Button("MoreButton", optionPanel, typeof(MoreScript), "More");
		Button("ReviewButton", optionPanel, typeof(ReviewScript), "Review");
		Button("ShareButton", optionPanel, typeof(ShareButton), "Share");
		Button("FacebookButton", optionPanel, typeof(FacebookScript), null);
		Button("TwitterButton", optionPanel, typeof(TwitterScript), null);
		Button("SinaWeiboButton", optionPanel, typeof(SinaWeiboScript), null);
		Button("AdButton", optionPanel, typeof(AdButton), null);
		optionPanel.SetActive(false);

		// Prefabs is deactivated, so Tile and Row never appear in Engine.Active, never start or
		// update, and are skipped by GameObject.Find. Tile and Row are themselves still active,
		// and a clone copies that flag, so instantiated copies start active as new roots.
		GameObject prefabs = Make("Prefabs", null, 0);
		GameObject tile = Make("Tile", prefabs, 0, typeof(UITexture), typeof(TileScript));
		tile.GetComponent<TileScript>().clickSound = click;
		tile.GetComponent<TileScript>().errorSound = error;
		// The copied tile carries this inactive "Start" label and the inactive Frozen overlay.
		Label("Label", tile, "Start", true).SetActive(false);
		Make("Frozen", tile, 0, typeof(UITexture)).SetActive(false);
		GameObject row = Make("Row", prefabs, 0);
		prefabs.SetActive(false);

		foreach (string mode in Modes) {
			GameObject panel = Make(mode + "GamePanel", root, LayerMask.NameToLayer("GameLayer"), typeof(AudioSource));
			// Reverse's panel is turned over about its x axis: its rows rise and its current row is the highest.
			if (mode == "Reverse") panel.transform.localScale = new Vector3(1, -1, 1);
			// Script returns null when no class has that name, and AddComponent then fails at
			// Activator.CreateInstance, so all eleven GameScript classes must exist.
			Component script = panel.AddComponent(Script(mode + "GameScript"));
			// Set skips a field that a script does not declare, so this one list of links serves
			// all eleven scripts.
			Set(script, "tilePrefab", tile);
			Set(script, "rowPrefab", row);
			Set(script, "gameOverPanel", gameOverPanel);
			Set(script, "scoreLabel", uiPanel.transform.Find("ScoreLabel").gameObject);
			Set(script, "bestLabel", uiPanel.transform.Find("BestLabel").gameObject);
			Set(script, "modeLabel", uiPanel.transform.Find("ModeLabel").gameObject);
			Set(script, "infoLabel", uiPanel.transform.Find("InfoLabel").gameObject);
			Set(script, "progress", uiPanel.transform.Find("Progress").gameObject);
			Set(script, "lightningMask", lightningMask);
			Set(script, "uiPanel", uiPanel);
			Set(script, "errorSound", error);
			Set(script, "clickSound", click);
			panel.SetActive(false);
			Type buttonScript = Script(mode + "ButtonScript");
			// Each menu button is captioned with its mode name and linked to its own inactive
			// panel.
			Set(Button(mode + "Button", menu, buttonScript, mode).GetComponent(buttonScript), "gamePanel", panel);
		}
		Button("OptionButton", menu, typeof(OptionScript), "Option").GetComponent<OptionScript>().optionPanel = optionPanel;
	}

	/// <summary>
	/// Gives a one-bit mask: with the layer names that Game.Start fills in, GameLayer at 8 gives
	/// 256 and UILayer at 9 gives 512.
	/// </summary>
	static int Layer(string name) {
		return 1 << LayerMask.NameToLayer(name);
	}

	/// <summary>
	/// Type.GetType with a plain name only finds types outside any namespace in the assembly that
	/// holds StartScript.
	/// </summary>
	static Type Script(string name) {
		return typeof(StartScript).Assembly.GetType(name);
	}

	/// <summary>
	/// Only public fields are found, and a missing field leaves the target unchanged.
	/// </summary>
	static void Set(object target, string field, object value) {
		target.GetType().GetField(field)?.SetValue(target, value);
	}

	static GameObject Make(string name, GameObject parent, int layer, params Type[] components) {
		GameObject go = new GameObject(name);
		go.layer = layer;
		// Setting the parent also takes the object out of Engine.Roots, where its constructor put
		// it.
		if (parent != null) go.transform.parent = parent.transform;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>A static caption gets LocalizePlugin; a label that a script fills does not.</summary>
	static GameObject Label(string name, GameObject parent, string text, bool localize) {
		// Labels take their parent's layer, so a caption shares its button's layer.
		GameObject go = Make(name, parent, parent.layer, typeof(UILabel));
		go.GetComponent<UILabel>().text = text;
		if (localize) go.AddComponent<LocalizePlugin>();
		return go;
	}

	static GameObject Button(string name, GameObject parent, Type script, string caption) {
		// If the script declares a public clickSound field, it gets the shared click clip. A
		// caption becomes a localized child named "Label".
		GameObject go = Make(name, parent, parent.layer, typeof(UITexture), typeof(AudioSource), script);
		Set(go.GetComponent(script), "clickSound", click);
		if (caption != null) Label("Label", go, caption, true);
		return go;
	}
}
