/*
 * Sets up the mode-select menu. It starts a FlurryPlugin session, initializes the review, share
 * and leaderboard plugins and preloads an interstitial ad. It then sizes twelve child buttons to
 * one cell each and places them in a three-by-four grid. Positions come from getButtonPosition,
 * which needs buttonWidth and buttonHeight computed first in Start. Finally, if a panel name was
 * saved under GAME_PANEL, it opens that sibling panel, hides this menu and clears the key, so the
 * redirect happens once per saved name.
 */
using UnityEngine;

public class StartScript : MonoBehaviour {
	float buttonWidth;
	float buttonHeight;

	// Use this for initialization
	void Start () {
		FlurryPlugin.startSession();
		ReviewPlugin.init();
		SharePlugin.init();
		LeaderboardPlugin.init();
		AdPlugin.loadInterstitialAd();
		
		// Layout uses a 2048-unit reference height with width scaled by screen aspect; e.g. a
		// 1080x1920 screen gives aspect 1.78 and width 1152.
		float aspect = (float)Screen.height / Screen.width;
		float height = 2048;
		float width = height / aspect;
		
		// Three columns across the width and four rows down the height; with width 1152 that is
		// 384 by 512.
		buttonWidth = width / 3;
		buttonHeight = height / 4;
		
		// Each button is found by its exact child name. Find returns null for a missing child, so
		// a renamed button makes .gameObject throw.
		GameObject classicButton = transform.Find("ClassicButton").gameObject;
		// Sizes are floored to whole units: a 1152-wide layout gives exactly 384, while a
		// non-integer width loses its fraction.
		classicButton.GetComponent<UITexture>().width = Mathf.FloorToInt(buttonWidth);
		classicButton.GetComponent<UITexture>().height = Mathf.FloorToInt(buttonHeight);
		// Grid coordinates are (column, row) with row 0 at the top; the twelve cells fill rows 0
		// to 3 from left to right.
		classicButton.transform.localPosition = getButtonPosition(new Vector2(0, 0));
		
		GameObject arcadeButton = transform.Find("ArcadeButton").gameObject;
		arcadeButton.GetComponent<UITexture>().width = Mathf.FloorToInt(buttonWidth);
		arcadeButton.GetComponent<UITexture>().height = Mathf.FloorToInt(buttonHeight);
		arcadeButton.transform.localPosition = getButtonPosition(new Vector2(1, 0));
		
		GameObject zenButton = transform.Find("ZenButton").gameObject;
		zenButton.GetComponent<UITexture>().width = Mathf.FloorToInt(buttonWidth);
		zenButton.GetComponent<UITexture>().height = Mathf.FloorToInt(buttonHeight);
		zenButton.transform.localPosition = getButtonPosition(new Vector2(2, 0));
		
		GameObject rushButton = transform.Find("RushButton").gameObject;
		rushButton.GetComponent<UITexture>().width = Mathf.FloorToInt(buttonWidth);
		rushButton.GetComponent<UITexture>().height = Mathf.FloorToInt(buttonHeight);
		rushButton.transform.localPosition = getButtonPosition(new Vector2(0, 1));
		
		GameObject relayButton = transform.Find("RelayButton").gameObject;
		relayButton.GetComponent<UITexture>().width = Mathf.FloorToInt(buttonWidth);
		relayButton.GetComponent<UITexture>().height = Mathf.FloorToInt(buttonHeight);
		relayButton.transform.localPosition = getButtonPosition(new Vector2(1, 1));
		
		GameObject bombButton = transform.Find("BombButton").gameObject;
		bombButton.GetComponent<UITexture>().width = Mathf.FloorToInt(buttonWidth);
		bombButton.GetComponent<UITexture>().height = Mathf.FloorToInt(buttonHeight);
		bombButton.transform.localPosition = getButtonPosition(new Vector2(2, 1));
		
		GameObject lightningButton = transform.Find("LightningButton").gameObject;
		lightningButton.GetComponent<UITexture>().width = Mathf.FloorToInt(buttonWidth);
		lightningButton.GetComponent<UITexture>().height = Mathf.FloorToInt(buttonHeight);
		lightningButton.transform.localPosition = getButtonPosition(new Vector2(0, 2));
		
		GameObject doubleButton = transform.Find("DoubleButton").gameObject;
		doubleButton.GetComponent<UITexture>().width = Mathf.FloorToInt(buttonWidth);
		doubleButton.GetComponent<UITexture>().height = Mathf.FloorToInt(buttonHeight);
		doubleButton.transform.localPosition = getButtonPosition(new Vector2(1, 2));
		
		GameObject reverseButton = transform.Find("ReverseButton").gameObject;
		reverseButton.GetComponent<UITexture>().width = Mathf.FloorToInt(buttonWidth);
		reverseButton.GetComponent<UITexture>().height = Mathf.FloorToInt(buttonHeight);
		reverseButton.transform.localPosition = getButtonPosition(new Vector2(2, 2));
		
		GameObject frozenButton = transform.Find("FrozenButton").gameObject;
		frozenButton.GetComponent<UITexture>().width = Mathf.FloorToInt(buttonWidth);
		frozenButton.GetComponent<UITexture>().height = Mathf.FloorToInt(buttonHeight);
		frozenButton.transform.localPosition = getButtonPosition(new Vector2(0, 3));
		
		GameObject fireButton = transform.Find("FireButton").gameObject;
		fireButton.GetComponent<UITexture>().width = Mathf.FloorToInt(buttonWidth);
		fireButton.GetComponent<UITexture>().height = Mathf.FloorToInt(buttonHeight);
		fireButton.transform.localPosition = getButtonPosition(new Vector2(1, 3));
		
		GameObject optionButton = transform.Find("OptionButton").gameObject;
		optionButton.GetComponent<UITexture>().width = Mathf.FloorToInt(buttonWidth);
		optionButton.GetComponent<UITexture>().height = Mathf.FloorToInt(buttonHeight);
		optionButton.transform.localPosition = getButtonPosition(new Vector2(2, 3));
	
		string gamePanelName = PlayerPrefs.GetString("GAME_PANEL");
		// An empty string, which GetString also returns for a key never set, means the menu opens
		// normally.
		if (gamePanelName != string.Empty) {
			// The saved name must match a child of this menu's parent; otherwise Find returns null
			// and the activation throws.
			GameObject gamePanel = transform.parent.Find(gamePanelName).gameObject;
			gamePanel.SetActive(true);
			gameObject.SetActive(false);
			PlayerPrefs.SetString("GAME_PANEL", string.Empty);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Maps a grid cell to a local position centred on this menu. Columns 0, 1 and 2 sit at -1, 0
	/// and +1 button widths; rows 0 to 3 sit at +1.5, +0.5, -0.5 and -1.5 button heights. With 384
	/// by 512 cells, the options cell (2, 3) lands at (384, -768).
	/// </summary>
	public Vector3 getButtonPosition(Vector2 buttonLocation) {
		float x = (buttonLocation.x - 1) * buttonWidth;
		float y = (1.5f - buttonLocation.y) * buttonHeight;
		return new Vector3(x, y, 0);
	}
}
