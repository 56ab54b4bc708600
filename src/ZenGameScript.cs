/*
 * Runs a thirty-second tap game over six rows of four tiles, stacked one tile height apart with
 * one black tile each. Tapping the current row's black tile scores, turns it green and slides
 * every row down one step. Rows reaching the bottom slot move to the top with a new black tile, so
 * the rows cycle. Round state lives in the PlayerPrefs keys IS_STARTING and IS_GAME_OVER. A white
 * or red tap, or the timer running out, ends the game, saves the score and reports the best.
 */
using UnityEngine;
using System.Collections;

public class ZenGameScript : MonoBehaviour {
	public GameObject tilePrefab;
	public GameObject rowPrefab;
	/// <summary>
	/// Holds the six rows from bottom to top. Recycling preserves that cyclic order, so
	/// nextCurrentRow can step through it by index.
	/// </summary>
	public ArrayList rowArray;
	
	private GameObject currentRow;
	private int currentRowNo;
	public GameObject gameOverPanel;
	public GameObject scoreLabel;
	public GameObject bestLabel;
	public AudioClip clickSound;
	public AudioClip errorSound;
	public GameObject infoLabel;
	public GameObject uiPanel;
	public GameObject modeLabel;
	
	float tileWidth;
	float tileHeight;
	Camera camera;
	
	float startTime;
	float totalTime = 30;
	float passTime;
	public GameObject progress;
	
	bool isFinished;
	bool isGameOver;
	/// <summary>
	/// One-shot flags: isAddStartMark shows the Label on the first black tile ever created, and
	/// isDeleteStart hides a tapped tile's Label on the first correct tap.
	/// </summary>
	bool isDeleteStart;
	bool isAddStartMark;
	// Use this for initialization
	void Start () {
		AdPlugin.showAd();
		
		uiPanel.SetActive(true);
		FlurryPlugin.logEvent("StartZenGame");
		
		if (PlayerPrefs.GetInt("IS_LOADED") == 0) {
			PlayerPrefs.SetInt("IS_LOADED", 1);
			PlayerPrefs.SetFloat("SOUND", 1);
		}
		
		camera = NGUITools.FindCameraForLayer(gameObject.layer);
		Time.timeScale = 1.0f;
		
		// These keys persist across retry's scene reload, so they are reset before any input is
		// read.
		PlayerPrefs.SetInt("IS_STARTING", 0);
		PlayerPrefs.SetInt("IS_GAME_OVER", 0);
		
		rowArray = new ArrayList();
		
		float aspect = (float)Screen.height / Screen.width;
		float height = 2048;
		float width = height / aspect;
		
		// tileWidth is the horizontal size from the aspect-scaled width, tileHeight the vertical
		// from 2048 / 4 = 512.
		tileWidth = width / 4;
		tileHeight = height / 4;
		
		float rowPositionY = -2.5f * tileHeight;
		// rowPositionY is raised before each row is placed, giving the six rows offsets of -1.5,
		// -0.5, 0.5, 1.5, 2.5 and 3.5 tile heights.
		for (int i = 0; i < 6; i++) {
			GameObject row = Instantiate(rowPrefab, transform.position, transform.rotation) as GameObject;
			row.transform.parent = transform;
			row.transform.localScale = new Vector3(1, 1, 1);
			for (int j = 0; j < 4; j++) {
				GameObject tile = Instantiate(tilePrefab, transform.position, transform.rotation) as GameObject;
				tile.transform.parent = row.transform;
				tile.transform.localScale = new Vector3(1, 1, 1);
				UITexture tileTexture = tile.GetComponent<UITexture>();
				// Each tile is 4 units smaller than its cell, which leaves a gap between tiles.
				tileTexture.width = Mathf.CeilToInt(tileWidth) - 4;
				tileTexture.height = Mathf.CeilToInt(tileHeight)  - 4;
				// Only the column is set here; TileScript turns it into an x offset, and the row's
				// own position supplies y. Child index equals column j, which input relies on.
				tile.GetComponent<TileScript>().tileLocation = new Vector2(j, 0);
			}
			addRandomBlack(row);
			
			rowPositionY += tileHeight;
			row.transform.localPosition += new Vector3(0, rowPositionY, 0);
			rowArray.Add(row);
		}
		
		int bestScore = PlayerPrefs.GetInt("ZEN_BEST_SCORE");
		UILabel bestLabelUI = bestLabel.GetComponent<UILabel>();
		bestLabelUI.text = "" + bestScore;
		
		currentRow = rowArray[0] as GameObject;
		currentRowNo = 0;
		
		modeLabel.GetComponent<UILabel>().text = LocalizationPlugin.getLocalString(PlayerPrefs.GetString("GAME_MODE")) + LocalizationPlugin.getLocalString(" Mode");

		progress.GetComponent<UITexture>().width = Mathf.CeilToInt(width);
		// The bar spans the full layout width and is shifted left by half of it; Update then
		// shrinks its x scale.
		progress.transform.localPosition -= new Vector3(width / 2, 0, 0);
		progress.transform.localScale = new Vector3(1, 1, 1);
		infoLabel.GetComponent<UILabel>().text = LocalizationPlugin.getLocalString("Tap the lowest black tiles\nas many as you can in 30 seconds\nDon't tap any other tile");
		Invoke("screenshot", 0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		if (isGameOver) {
			return;
		}
		if (PlayerPrefs.GetInt("IS_GAME_OVER") == 1) {
			return;
		}
		if (PlayerPrefs.GetInt("IS_STARTING") == 1) {
			infoLabel.SetActive(false);
			// For example, 12 s after the first tap the bar's x scale is 1 - 12/30 = 0.6; at 30 s
			// the round ends.
			passTime = Time.time - startTime;
			progress.transform.localScale = new Vector3(1 - passTime / totalTime, 1, 1);
			if (passTime >= totalTime) {
				isFinished = true;
				gameOver();
			}
		}
		refreshRow();
		input();
	}
	
	void move() {
		// The bottom slot is -2.5 tile heights, one below the lowest visible row. Every row moves
		// by the distance that brings the current row there; from the start layout that is one
		// tile height.
		float position = - tileHeight * 5 / 2;
		float tileYDistance = currentRow.transform.localPosition.y - position;
		
		for (int i = 0; i < 6; i++) {
			var row = rowArray[i] as GameObject;
			var targetPosition = row.transform.localPosition - new Vector3(0, tileYDistance, 0);
			TweenPosition.Begin(row, 0.2f, targetPosition);
		}
	}
	
	void refreshRow() {
		for (int i =0; i < 6; i++) {
			var row = rowArray[i] as GameObject;
			float bottomLimit = - tileHeight * 5 / 2;
			// A row at or below the bottom slot jumps up six tile heights, e.g. from -2.5 to 3.5.
			// addRandomBlack then rerolls it, because its tapped tile is now green rather than
			// black.
			if (row.transform.localPosition.y <= bottomLimit) {
				row.transform.localPosition += new Vector3(0, tileHeight * 6, 0);
				Debug.Log("addRandomBlack");
				addRandomBlack(row);
			}
		}
	}
	
	void input() {
		if (PlayerPrefs.GetInt("IS_GAME_OVER") == 1) {
			return;
		}
		if (Input.touchCount > 0) {
			Touch firstTouch = Input.touches[0];
			if (firstTouch.phase == TouchPhase.Began){
				Ray ray = camera.ScreenPointToRay(firstTouch.position);
				RaycastHit hitInfo;
				// Taps hitting a collider on UILayer or OptionLayer are left to those controls;
				// they neither count as tile taps nor start the timer.
				if (Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, 1 << LayerMask.NameToLayer("UILayer"))) {
					Debug.Log("UI Clicked");
					return;
				} else if (Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, 1 << LayerMask.NameToLayer("OptionLayer"))) {
					Debug.Log("Option Clicked");
					return;
				}
				if (PlayerPrefs.GetInt("IS_STARTING") == 0) {
					PlayerPrefs.SetInt("IS_STARTING", 1);
					infoLabel.SetActive(false);
					GetComponent<AudioSource>().PlayOneShot(clickSound, PlayerPrefs.GetFloat("SOUND"));
					transform.parent.FindChild("Background").gameObject.GetComponent<MusicScript>().playMusic();
					startTime = Time.time;
				}
				// The touch x picks one of four equal screen quarters. For example, on a 1080-wide
				// screen x = 600 falls in [540, 810) and picks child 2. A touch at x >= width
				// keeps the default, child 0.
				float width = Screen.width;
				float x = firstTouch.position.x;
				GameObject tile = currentRow.transform.GetChild(0).gameObject;
				if (x < width * 1/4) {
					tile = currentRow.transform.GetChild(0).gameObject;
				} else if (x >= width * 1/4 && x < width * 2/4) {
					tile = currentRow.transform.GetChild(1).gameObject;
				} else if (x >= width * 2/4 && x < width * 3/4) {
					tile = currentRow.transform.GetChild(2).gameObject;
				} else if (x >= width * 3/4 && x < width * 4/4) {
					tile = currentRow.transform.GetChild(3).gameObject;
				}
				
				clickTile(tile);
			}
		}
	}
	
	void clickTile(GameObject aTile) {
		TileType tileType = aTile.GetComponent<TileScript>().tileType;
		if (tileType == TileType.White) {
			aTile.GetComponent<TileScript>().tileType = TileType.Red;
			gameOver();
		} else if (tileType == TileType.Black) {
			aTile.GetComponent<TileScript>().tileType = TileType.Green;
			addScore();
			GetComponent<AudioSource>().PlayOneShot(clickSound, PlayerPrefs.GetFloat("SOUND"));
			// move must run before nextCurrentRow, because it measures the distance from the row
			// just tapped.
			move();
			nextCurrentRow();
			if (!isDeleteStart) {
				isDeleteStart = true;
				GameObject label = aTile.transform.Find("Label").gameObject;
				label.SetActive(false);
			}
		}
		if (tileType == TileType.Red) {
			gameOver();
		}
	}
	
	void nextCurrentRow() {
		currentRowNo ++;
		if (currentRowNo >= 6) {
			currentRowNo = 0;
		}
		currentRow = rowArray[currentRowNo] as GameObject;
	}
	
	void clearBlack(GameObject row) {
		for (int i = 0; i < row.transform.childCount; i++) {
			GameObject tile = row.transform.GetChild(i).gameObject;
			tile.GetComponent<TileScript>().tileType = TileType.White;
		}
	}
	
	void addRandomBlack(GameObject row) {
		for (int i = 0; i < row.transform.childCount; i++) {
			GameObject tile = row.transform.GetChild(i).gameObject;
			// A row that still has a black tile is left as it is, so only rows whose black tile
			// was tapped get a new one.
			if (tile.GetComponent<TileScript>().tileType == TileType.Black) {
				return;
			}
		}
		
		for (int i = 0; i < row.transform.childCount; i++) {
			GameObject tile = row.transform.GetChild(i).gameObject;
			tile.GetComponent<TileScript>().tileType = TileType.White;
		}
		// The integer overload of Random.Range excludes the upper bound, so the black tile lands
		// in column 0 to 3.
		int randomNo = Random.Range(0, 4);
		GameObject randomTile = row.transform.GetChild(randomNo).gameObject;
		
		randomTile.GetComponent<TileScript>().tileType = TileType.Black;
		if (!isAddStartMark) {
			isAddStartMark = true;
			GameObject label = randomTile.transform.Find("Label").gameObject;
			label.SetActive(true);
		}
	}
	
	bool checkBlackTile(GameObject row) {
		bool result = false;
		for (int i = 0; i < row.transform.childCount; i++) {
			GameObject tile = row.transform.GetChild(i).gameObject;
			if (tile.GetComponent<TileScript>().tileType == TileType.Black) {
				tile.GetComponent<TileScript>().tileType = TileType.Red;
				result = true;
			}
		}
		return result;
	}
	
	void backStep() {
		for (int i = 0; i < 6; i++) {
			var row = rowArray[i] as GameObject;
			var targetPosition = row.transform.localPosition + new Vector3(0, tileHeight, 0);
			TweenPosition.Begin(row, 0.2f, targetPosition);
		}
	}
	
	public void gameOver() {
		transform.parent.Find("Background").gameObject.GetComponent<MusicScript>().stopMusic();
		isGameOver = true;
		PlayerPrefs.SetInt("IS_GAME_OVER", 1);
		Invoke("screenshot", 0.5f);
		UILabel scoreLabelUI = scoreLabel.GetComponent<UILabel>();
		int score = int.Parse(scoreLabelUI.text);
		
		PlayerPrefs.SetInt("SCORE", score);
		
		gameOverPanel.SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(errorSound, PlayerPrefs.GetFloat("SOUND"));
		
		UILabel bestLabelUI = bestLabel.GetComponent<UILabel>();
		int bestScore = int.Parse(bestLabelUI.text);
		// The leaderboard gets the higher of this run and the best label; e.g. a score of 20 with
		// a best of 35 reports 35.
		if (bestScore > score) {
			score = bestScore;
		}
		LeaderboardPlugin.reportScore(score);
	}
	
	public void retry() {
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void addScore() {
		UILabel scoreLabelUI = scoreLabel.GetComponent<UILabel>();
		int score = int.Parse(scoreLabelUI.text);
		score ++;
		scoreLabelUI.text = score + "";
		
		int bestScore = PlayerPrefs.GetInt("ZEN_BEST_SCORE");
		if (bestScore < score) {
			PlayerPrefs.SetInt("ZEN_BEST_SCORE", score);
			UILabel bestLabelUI = bestLabel.GetComponent<UILabel>();
			bestLabelUI.text = "" + score;
		}
	}
	
	void screenshot() {
		Application.CaptureScreenshot("Screenshot.png");
	}
}
