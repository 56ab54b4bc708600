/*
 * Runs the Relay mode, with the same six looping rows of four tiles, but rows do not scroll on
 * their own: each correct tap tweens the whole board down one row. Play is against a clock. The
 * first tap starts a 10-second countdown shown in scoreLabel, and every 50 correct taps reset it
 * to 10 s and empty the progress bar. A wrong tap or the clock reaching zero calls gameOver, which
 * swaps the timer display for the score. Each frame, Update recycles rows that have reached the
 * bottom before reading input.
 */
using UnityEngine;
using System.Collections;

public class RelayGameScript : MonoBehaviour
{
	public GameObject tilePrefab;
	public GameObject rowPrefab;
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
	
	private float tileWidth;
	private float tileHeight;

	private Camera camera;
	private int speed = 1000;
	private int accelerate = 30;
	private int topSpeed = 2100;
	
	private bool isGameOver;
	private bool isDeleteStart;
	private bool isAddStartMark;
	
	public GameObject modeLabel;
	
	/// <summary>
	/// Seconds allowed for each 50-tile stage.
	/// </summary>
	private float totalTime = 10.0f;
	/// <summary>
	/// Time.time of the first tap or of the last stage reset; the countdown is measured from it.
	/// </summary>
	private float startTime;
	private float passTime;
	private float leftTime;
	
	public GameObject progress;
	/// <summary>
	/// Correct taps in the current stage, from 0 up to totalCount; it is a float so that
	/// currentCount / totalCount is a fraction.
	/// </summary>
	private float currentCount;
	private float totalCount = 50.0f;
	
	private bool isFinished;
	/// <summary>
	/// Correct taps this game; the score label shows the clock during play, so the count is kept
	/// here instead.
	/// </summary>
	private int score;
	
	// Use this for initialization
	void Start ()
	{
		AdPlugin.showAd();
		uiPanel.SetActive(true);
		FlurryPlugin.logEvent("StartRelayGame");
		
		if (PlayerPrefs.GetInt("IS_LOADED") == 0)
		{
			PlayerPrefs.SetInt("IS_LOADED", 1);
			PlayerPrefs.SetFloat("SOUND", 1);
		}
		
		camera = NGUITools.FindCameraForLayer(gameObject.layer);
		Time.timeScale = 1.0f;
		PlayerPrefs.SetInt("IS_STARTING", 0);
		PlayerPrefs.SetInt("IS_GAME_OVER", 0);
		
		rowArray = new ArrayList();
		
		float ratio = (float)Screen.height / Screen.width;
		float height = 2048;
		float width = height / ratio;
		tileWidth = width / 4;
		tileHeight = height / 4;
		float y = -2.5f * tileHeight;
		for (int i = 0; i < 6; i++)
		{
			GameObject row = Instantiate(rowPrefab, transform.position, transform.rotation) as GameObject;
			row.transform.parent = transform;
			row.transform.localScale = new Vector3(1f, 1f, 1f);
			for (int j = 0; j < 4; j++)
			{
				GameObject tile = Instantiate(tilePrefab, transform.position, transform.rotation) as GameObject;
				tile.transform.parent = row.transform;
				tile.transform.localScale = new Vector3(1f, 1f, 1f);
				UITexture t = tile.GetComponent<UITexture>();
				t.width = Mathf.CeilToInt(tileWidth) - 4;
				t.height = Mathf.CeilToInt(tileHeight) - 4;
				tile.GetComponent<TileScript>().tileLocation = new Vector2(j, 0);
			}
			addRandomBlack(row);
			
			y += tileHeight;
			row.transform.localPosition += new Vector3(0f, y, 0f);
			rowArray.Add(row);
		}
		
		int bestScore = PlayerPrefs.GetInt("RELAY_BEST_SCORE");
		UILabel best = bestLabel.GetComponent<UILabel>();
		best.text = "" + bestScore;
		
		currentRow = rowArray[0] as GameObject;
		currentRowNo = 0;
		
		modeLabel.GetComponent<UILabel>().text = LocalizationPlugin.getLocalString(PlayerPrefs.GetString("GAME_MODE")) + LocalizationPlugin.getLocalString(" Mode");
		
		// During play scoreLabel shows the remaining time in red, e.g. 10.000".
		scoreLabel.GetComponent<UILabel>().color = Color.red;
		scoreLabel.GetComponent<UILabel>().fontSize = 140;
		leftTime = totalTime;
		scoreLabel.GetComponent<UILabel>().text = leftTime.ToString("f3") + "\"";
		
		// The progress bar is stretched to the play width, moved left by half of it and scaled to
		// zero on x; addScore later sets its x scale to the stage fraction.
		progress.GetComponent<UITexture>().width = Mathf.CeilToInt(width);
		progress.transform.localPosition -= new Vector3(width / 2, 0f, 0f);
		progress.transform.localScale = new Vector3(0f, 1f, 1f);
		
		infoLabel.GetComponent<UILabel>().text = LocalizationPlugin.getLocalString("Tap the lowest black tiles\nGet 50 ones in 10\", then you will get more 10\" for another 50 tiles...\nDon't tap any other tile");
		
		Invoke("screenshot", 0.5f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isGameOver)
		{
			return ;
		}
		if (PlayerPrefs.GetInt("IS_GAME_OVER") == 1)
		{
			return ;
		}
		if (PlayerPrefs.GetInt("IS_STARTING") == 1)
		{
			infoLabel.SetActive(false);
			
			// Time left is recomputed from startTime each frame and clamped at 0; e.g. 3.25 s
			// after the start it shows 6.750".
			passTime = Time.time - startTime;
			leftTime = totalTime - passTime;
			if (leftTime <= 0f) {
				leftTime = 0f;
			}
			scoreLabel.GetComponent<UILabel>().text = leftTime.ToString("f3") + "\"";
			if (leftTime <= 0f)
			{
				// Relabels the game-over panel first, so a timeout reads differently from a wrong
				// tap.
				gameOverPanel.transform.Find("GameOverLabel").gameObject.GetComponent<UILabel>().text = LocalizationPlugin.getLocalString("Time Out");
				gameOver();
			}
		}
		// Runs even before the first tap; nothing moves then, so no row has reached the bottom
		// line.
		refreshRow();
		input();
	}
	
	/// <summary>
	/// Tweens all rows down over 0.2 s by the distance from currentRow to the bottom line at -2.5
	/// tile heights. With the first row at -768 and 512-high tiles, that is 512, one row. It runs
	/// before nextCurrentRow, so it measures the row just tapped.
	/// </summary>
	private void move()
	{
		float y = -tileHeight * 5 / 2.0f;
		float moveY = currentRow.transform.localPosition.y - y;
		for (int i = 0; i < 6; i++)
		{
			GameObject row = rowArray[i] as GameObject;
			Vector3 target = row.transform.localPosition - new Vector3(0f, moveY, 0f);
			TweenPosition.Begin(row, 0.2f, target);
		}
	}
	
	/// <summary>
	/// A row at or below the bottom line moves up six tile heights and is refilled; the &lt;= test
	/// catches rows that the tween in move lands right on the line.
	/// </summary>
	private void refreshRow()
	{
		for (int i = 0; i < 6; i++)
		{
			GameObject row = rowArray[i] as GameObject;
			float y = -tileHeight * 5 / 2.0f;
			if (row.transform.localPosition.y <= y)
			{
				row.transform.localPosition += new Vector3(0f, tileHeight * 6, 0f);
				Debug.Log("addRandomBlack");
				addRandomBlack(row);
			}
		}
	}
	
	private void input()
	{
		if (PlayerPrefs.GetInt("IS_GAME_OVER") == 1)
		{
			return ;
		}
		if (Input.touchCount > 0)
		{
			Touch t = Input.touches[0];
			if (t.phase == TouchPhase.Began)
			{
				Ray ray = camera.ScreenPointToRay(t.position);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("UILayer")))
				{
					Debug.Log("UI Clicked");
					return ;
				}
				if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("OptionLayer")))
				{
					Debug.Log("Option Clicked");
					return ;
				}
				if (PlayerPrefs.GetInt("IS_STARTING") == 0)
				{
					PlayerPrefs.SetInt("IS_STARTING", 1);
					infoLabel.SetActive(false);
					GetComponent<AudioSource>().PlayOneShot(clickSound, PlayerPrefs.GetFloat("SOUND"));
					transform.parent.FindChild("Background").gameObject.GetComponent<MusicScript>().playMusic();
					// The countdown starts with the first tile tap.
					startTime = Time.time;
				}
				float w = Screen.width;
				float x = t.position.x;
				
				GameObject tile = currentRow.transform.GetChild(0).gameObject; // must do this, or there will be a error
				
				if (x < w * 1f / 4f)
				{
					tile = currentRow.transform.GetChild(0).gameObject;
				}
				else if (x >= w * 1f / 4f && x < w * 2f / 4f)
				{
					tile = currentRow.transform.GetChild(1).gameObject;
				}
				else if (x >= w * 2f / 4f && x < w * 3f / 4f) 
				{
					tile = currentRow.transform.GetChild(2).gameObject;
				}
				else if (x >= w * 3f / 4f && x < w * 4f / 4f)
				{
					tile = currentRow.transform.GetChild(3).gameObject;
				}
				clickTile(tile);
			}
		}
	}

	/// <summary>
	/// A white tile turns red and ends the game; a black one turns green, scores, slides the board
	/// and advances currentRow; a red one ends the game; a green one does nothing.
	/// </summary>
	private void clickTile(GameObject aTile)
	{
		TileType tileType = aTile.GetComponent<TileScript>().tileType;
		if (tileType == TileType.White)
		{
			aTile.GetComponent<TileScript>().tileType = TileType.Red;
			
			gameOver();
		}
		else if (tileType == TileType.Black)
		{
			aTile.GetComponent<TileScript>().tileType = TileType.Green;
			addScore();
			GetComponent<AudioSource>().PlayOneShot(clickSound, PlayerPrefs.GetFloat("SOUND"));
			
			move();
			
			nextCurrentRow();
			if (!isDeleteStart)
			{
				isDeleteStart = true;
				aTile.transform.Find("Label").gameObject.SetActive(false);
			}
		}
		
		if (tileType == TileType.Red) {
			gameOver();
		}
	}
	
	private void nextCurrentRow()
	{
		currentRowNo++;
		if (currentRowNo >= 6)
		{
			currentRowNo = 0;
		}
		currentRow = rowArray[currentRowNo] as GameObject;
	}
	
	private void clearBlack(GameObject row)
	{
		for (int i = 0; i < row.transform.childCount; i++)
		{
			GameObject tile = row.transform.GetChild(i).gameObject;
			tile.GetComponent<TileScript>().tileType = TileType.White;
		}
	}
	
	/// <summary>
	/// Leaves a row that still holds a black tile unchanged; otherwise it whites all tiles and
	/// blackens one at random from 0–3. A tapped row holds only green and white tiles, so it always
	/// gets a new black tile when recycled.
	/// </summary>
	private void addRandomBlack(GameObject row)
	{
		for (int i = 0; i < row.transform.childCount; i++)
		{
			GameObject tile = row.transform.GetChild(i).gameObject;
			if (tile.GetComponent<TileScript>().tileType == TileType.Black)
			{
				return ;
			}
		}
		
		for (int i = 0; i < row.transform.childCount; i++)
		{
			GameObject tile = row.transform.GetChild(i).gameObject;
			tile.GetComponent<TileScript>().tileType = TileType.White;
		}
		
		int blackIndex = Random.Range(0, 4);
		GameObject blackTile = row.transform.GetChild(blackIndex).gameObject;
		blackTile.GetComponent<TileScript>().tileType = TileType.Black;
		// Shows the hint label only on the first black tile ever placed, which is in the lowest
		// starting row.
		if (!isAddStartMark)
		{
			isAddStartMark = true;
			blackTile.transform.Find("Label").gameObject.SetActive(true);
		}
	}
	
	private bool checkBlackTile(GameObject row)
	{
		bool wrong = false;
		for (int i = 0; i < row.transform.childCount; i++)
		{
			GameObject tile = row.transform.GetChild(i).gameObject;
			if (tile.GetComponent<TileScript>().tileType == TileType.Black)
			{
				tile.GetComponent<TileScript>().tileType = TileType.Red;
				wrong = true;
			}
		}
		return wrong;
	}
	
	private void backStep()
	{
		for (int i = 0; i < 6; i++)
		{
			GameObject row = rowArray[i] as GameObject;
			Vector3 target = row.transform.localPosition + new Vector3(0, tileHeight, 0);
			TweenPosition.Begin(row, 0.2f, target);
		}
	}
	
	/// <summary>
	/// Sets the shared game-over flag, shows the panel and plays the error sound. It then replaces
	/// the timer with the final score in gray, saves it under SCORE and reports the larger of it
	/// and the stored best; e.g. a score of 40 with a best of 75 reports 75.
	/// </summary>
	public void gameOver()
	{
		transform.parent.Find("Background").gameObject.GetComponent<MusicScript>().stopMusic();
		isGameOver = true;
		PlayerPrefs.SetInt("IS_GAME_OVER", 1);
		Invoke("screenshot", 0.5f);
		gameOverPanel.SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(errorSound, PlayerPrefs.GetFloat("SOUND"));
		
		scoreLabel.GetComponent<UILabel>().color = Color.gray;
		scoreLabel.GetComponent<UILabel>().fontSize = 140;
		scoreLabel.GetComponent<UILabel>().text = "" + score;
		PlayerPrefs.SetInt("SCORE", score);
		
		UILabel best = bestLabel.GetComponent<UILabel>();
		int bestScore = int.Parse(best.text);
		if (bestScore > score)
		{
			score = bestScore;
		}
		LeaderboardPlugin.reportScore(score);
	}
	
	/// <summary>
	/// Reloads the current scene, which reruns Start with fresh state.
	/// </summary>
	public void retry()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Advances the stage bar, e.g. 25 taps show it at 0.5 scale. On the 50th tap the clock
	/// restarts at 10 s, and the count and bar go back to zero.
	/// </summary>
	public void addScore()
	{
		currentCount++;
		progress.transform.localScale = new Vector3(currentCount / totalCount, 1f, 1f);
		if (currentCount >= totalCount)
		{
			startTime = Time.time;
			leftTime = totalTime;
			currentCount = 0f;
			progress.transform.localScale = new Vector3(0f, 1f, 1f);
		}
		
		// The best score is saved to RELAY_BEST_SCORE as soon as it is passed.
		score++;
		int bestScore = PlayerPrefs.GetInt("RELAY_BEST_SCORE");
		if (bestScore < score)
		{
			PlayerPrefs.SetInt("RELAY_BEST_SCORE", score);
			UILabel best = bestLabel.GetComponent<UILabel>();
			best.text = "" + score;
		}
	}
	
	private void screenshot()
	{
		Application.CaptureScreenshot("Screenshot.png");
	}
}
