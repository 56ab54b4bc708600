/*
 * Runs the Lightning mode of a falling-tile tap game. Start builds six rows of four tiles, stacked
 * upward from below the play area, each with one random black tile. Update then scrolls the rows
 * down and reads taps. A tap is judged only against currentRow, the lowest row not yet cleared: a
 * black tile turns green and advances currentRow, and anything else ends the game, as does a black
 * tile scrolling off the bottom. Rows that leave the bottom jump six rows up and are refilled, so
 * the same six objects loop. Once play starts, lightning() keeps darkening and flashing
 * lightningMask, and the PlayerPrefs flags IS_STARTING and IS_GAME_OVER carry state that other
 * scripts also read.
 */
using UnityEngine;
using System.Collections;

public class LightningGameScript : MonoBehaviour
{
	public GameObject tilePrefab;
	public GameObject rowPrefab;
	/// <summary>
	/// The six row objects in bottom-to-top order; recycling keeps that vertical order cyclic, so
	/// currentRowNo just steps through the list with wraparound.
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
	
	private float tileWidth;
	private float tileHeight;

	private Camera camera;
	/// <summary>
	/// Scroll speed in local units per second; it grows by accelerate for each row that passes the
	/// bottom and is capped at topSpeed, so going from 1000 to 2100 takes 55 rows.
	/// </summary>
	private int speed = 1000;
	private int accelerate = 20;
	private int topSpeed = 2100;
	
	private bool isGameOver;
	/// <summary>
	/// Set once the first correctly tapped tile has had its hint label hidden.
	/// </summary>
	private bool isDeleteStart;
	/// <summary>
	/// Set once the first generated black tile has shown its hint label; row 0 is filled first, so
	/// that tile is in the lowest starting row.
	/// </summary>
	private bool isAddStartMark;
	
	public GameObject lightningMask;
	private float startLightningTime = 2.0f;
	
	// Use this for initialization
	void Start ()
	{
		AdPlugin.showAd();
		FlurryPlugin.logEvent("StartLightningGame");
		uiPanel.SetActive(true);
		
		// On first run, SOUND defaults to 1; every sound in the game uses it as its volume.
		if (PlayerPrefs.GetInt("IS_LOADED") == 0)
		{
			PlayerPrefs.SetInt("IS_LOADED", 1);
			PlayerPrefs.SetFloat("SOUND", 1);
		}
		
		camera = NGUITools.FindCameraForLayer(gameObject.layer);
		Time.timeScale = 1.0f;
		// Resets the shared flags; play waits for the first tap, which sets IS_STARTING.
		PlayerPrefs.SetInt("IS_STARTING", 0);
		PlayerPrefs.SetInt("IS_GAME_OVER", 0);
		
		rowArray = new ArrayList();
		
		// The play area is fixed at 2048 units tall, with its width following the screen's aspect;
		// e.g. a 640x1136 screen gives ratio 1.775, width ≈1153.8 and tiles ≈288.5 by 512.
		float ratio = (float)Screen.height / Screen.width;
		float height = 2048;
		float width = height / ratio;
		tileWidth = width / 4;
		tileHeight = height / 4;
		// Starts below the area so the first row lands at -1.5 tile heights (-768 for 512-high
		// tiles); each later row sits one tile higher, up to 1792.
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
				// Textures are 4 units smaller than their cell, which leaves a gap between tiles.
				t.width = Mathf.CeilToInt(tileWidth) - 4;
				t.height = Mathf.CeilToInt(tileHeight) - 4;
				tile.GetComponent<TileScript>().tileLocation = new Vector2(j, 0);
			}
			addRandomBlack(row);
			
			y += tileHeight;
			row.transform.localPosition += new Vector3(0f, y, 0f);
			rowArray.Add(row);
		}
		
		int bestScore = PlayerPrefs.GetInt("LIGHTNING_BEST_SCORE");
		UILabel best = bestLabel.GetComponent<UILabel>();
		best.text = "" + bestScore;
		
		currentRow = rowArray[0] as GameObject;
		currentRowNo = 0;
		
		modeLabel.GetComponent<UILabel>().text = LocalizationPlugin.getLocalString(PlayerPrefs.GetString("GAME_MODE")) + LocalizationPlugin.getLocalString(" Mode");
		
		infoLabel.GetComponent<UILabel>().text = LocalizationPlugin.getLocalString("Tap the lowest black tiles\nDon't miss one\nDon't tap any other tile");
		
		Invoke("screenshot", 0.5f);
	}
	
	/// <summary>
	/// Self-repeating cycle. It stops rescheduling once IS_GAME_OVER is set; otherwise it fades the
	/// mask to opaque over 2 s, flashes it at 2.1 s and starts again 5 s later.
	/// </summary>
	private void lightning()
	{
		if (PlayerPrefs.GetInt("IS_GAME_OVER") == 1)
		{
			return ;
		}
		lightningMask.SetActive(true);
		dark();
		Invoke("blick", 2.1f);
		Invoke("lightning", 5.0f);
	}
	
	private void dark()
	{
		TweenAlpha.Begin(lightningMask, 2.0f, 1.0f);
	}
	
	/// <summary>
	/// Five calls 0.1 s apart alternate between clear and opaque, ending clear at 0.4 s so the
	/// tiles stay visible until the next darkening.
	/// </summary>
	private void blick()
	{
		Invoke("blinkLight", 0f);
		Invoke("blinkDark", 0.1f);
		Invoke("blinkLight", 0.2f);
		Invoke("blinkDark", 0.3f);
		Invoke("blinkLight", 0.4f);
	}
	
	private void blinkLight()
	{
		TweenAlpha.Begin(lightningMask, 0.2f, 0f);
	}
	
	private void blinkDark()
	{
		TweenAlpha.Begin(lightningMask, 0.2f, 1f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isGameOver)
		{
			return ;
		}
		if (PlayerPrefs.GetInt("IS_STARTING") == 1)
		{
			move();
		}
		input();
	}
	
	/// <summary>
	/// Scrolls all six rows down by speed times frame time, then handles any row that has dropped
	/// below -2.5 tile heights (-1280 for 512-high tiles).
	/// </summary>
	private void move()
	{
		for (int i = 0; i < 6; i++)
		{
			GameObject row = rowArray[i] as GameObject;
			row.transform.localPosition -= new Vector3(0f, Time.deltaTime * speed, 0f);
		}
		
		for (int i = 0; i < 6; i++)
		{
			GameObject row = rowArray[i] as GameObject;
			float y = -tileHeight * 5 / 2.0f;
			if (row.transform.localPosition.y < y)
			{
				// A black tile still on the row means it was missed: checkBlackTile turns it red,
				// the rows tween back up one tile so it shows, and the game ends.
				if (checkBlackTile(row))
				{
					backStep();
					gameOver();
				}
				else
				{
					// Otherwise the row jumps up six tile heights (3072 for 512-high tiles) to sit
					// above the others and gets a new black tile.
					row.transform.localPosition += new Vector3(0f, tileHeight * 6, 0f);
					addRandomBlack(row);
				}
				speed += accelerate;
				
				if (speed > topSpeed) {
					speed = topSpeed;
				}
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
				// Taps on UI buttons or on the options layer are left to those handlers and are
				// not treated as tile taps.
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
				// The first tile tap starts scrolling, hides the instructions, starts the music
				// and schedules the first lightning after startLightningTime.
				if (PlayerPrefs.GetInt("IS_STARTING") == 0)
				{
					PlayerPrefs.SetInt("IS_STARTING", 1);
					infoLabel.SetActive(false);
					GetComponent<AudioSource>().PlayOneShot(clickSound, PlayerPrefs.GetFloat("SOUND"));
					transform.parent.FindChild("Background").gameObject.GetComponent<MusicScript>().playMusic();
					
					Invoke("lightning", startLightningTime);
				}
				// Picks the column from the screen quarter of the tap's x, whatever its y; e.g.
				// with w=640, x=300 falls in [160,320) and picks child 1. If no branch matches,
				// the column 0 default stays.
				float w = Screen.width;
				float x = t.position.x;
				
				GameObject tile = currentRow.transform.GetChild(0).gameObject;
				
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
	/// A white tile turns red and ends the game; a black one turns green, scores and advances
	/// currentRow; a red one ends the game; a green one does nothing.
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
	
	/// <summary>
	/// Wraps from 5 back to 0, matching how recycled rows reappear at the top.
	/// </summary>
	private void nextCurrentRow()
	{
		currentRowNo++;
		if (currentRowNo >= 6)
		{
			currentRowNo = 0;
		}
		currentRow = rowArray[currentRowNo] as GameObject;
	}
	
	/// <summary>
	/// Whites out every tile in the row, then blackens one chosen uniformly from indices 0–3, since
	/// Random.Range with int bounds excludes the upper bound.
	/// </summary>
	private void addRandomBlack(GameObject row)
	{
		for (int i = 0; i < row.transform.childCount; i++)
		{
			GameObject tile = row.transform.GetChild(i).gameObject;
			tile.GetComponent<TileScript>().tileType = TileType.White;
		}
		
		int blackIndex = Random.Range(0, 4);
		GameObject blackTile = row.transform.GetChild(blackIndex).gameObject;
		blackTile.GetComponent<TileScript>().tileType = TileType.Black;
		if (!isAddStartMark)
		{
			isAddStartMark = true;
			blackTile.transform.Find("Label").gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Returns true if the row still holds a black tile, and turns every such tile red as a side
	/// effect.
	/// </summary>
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
	
	/// <summary>
	/// Tweens every row up one tile height over 0.2 s.
	/// </summary>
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
	/// Stops the music and lightning, sets the shared game-over flag and saves the shown score
	/// under SCORE. It then reports the larger of that score and the best to the leaderboard; e.g.
	/// a score of 12 with a best of 30 reports 30.
	/// </summary>
	public void gameOver()
	{
		transform.parent.Find("Background").gameObject.GetComponent<MusicScript>().stopMusic();
		lightningMask.SetActive(false);
		isGameOver = true;
		gameOverPanel.SetActive(true);
		PlayerPrefs.SetInt("IS_GAME_OVER", 1);
		Invoke("screenshot", 0.5f);
		UILabel scoreText = scoreLabel.GetComponent<UILabel>();
		int score = int.Parse(scoreText.text);
		PlayerPrefs.SetInt("SCORE", score);
		GetComponent<AudioSource>().PlayOneShot(errorSound, PlayerPrefs.GetFloat("SOUND"));
		UILabel best = bestLabel.GetComponent<UILabel>();
		int bestScore = int.Parse(best.text);
		if (bestScore > score)
		{
			score = bestScore;
		}
		LeaderboardPlugin.reportScore(score);
	}
	
	public void retry()
	{
		// Reloads the current scene, which reruns Start with fresh state.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// The score lives in the label text and is parsed and rewritten on each call. The best score
	/// is saved to PlayerPrefs as soon as it is passed, not only at game end.
	/// </summary>
	public void addScore()
	{
		UILabel scoreText = scoreLabel.GetComponent<UILabel>();
		int score = int.Parse(scoreText.text);
		score++;
		scoreText.text = "" + score;
		
		int bestScore = PlayerPrefs.GetInt("LIGHTNING_BEST_SCORE");
		if (bestScore < score)
		{
			PlayerPrefs.SetInt("LIGHTNING_BEST_SCORE", score);
			UILabel best = bestLabel.GetComponent<UILabel>();
			best.text = "" + score;
		}
		
		
	}
	
	private void screenshot()
	{
		Application.CaptureScreenshot("Screenshot.png");
	}
}
