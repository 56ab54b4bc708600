/*
 * Runs one round of a falling-tile game. Start builds eight rows of six tiles, each row with one
 * random black tile. The first accepted tap sets the shared IS_STARTING preference, after which
 * Update scrolls the rows down and speeds them up. input maps each touch to a column of the
 * current row, and clickTile scores black taps and ends the round on any other tap. Rows that pass
 * the bottom limit are moved to the top, or end the round if their black tile was never tapped.
 */
using UnityEngine;
using System.Collections;

public class FireGameScript : MonoBehaviour
{
		public GameObject tilePrefab;
		public GameObject rowPrefab;
		/// <summary>
		/// Holds the eight rows in stacking order, bottom first; move, backStep and nextCurrentRow
		/// index it 0 to 7, and recycling keeps that cyclic order.
		/// </summary>
		public ArrayList rowArray;
	
		/// <summary>
		/// The row the next tap must hit; currentRowNo advances by one after each correct tap,
		/// wrapping from 7 to 0.
		/// </summary>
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

		/// <summary>
		/// Scroll speed in canvas units per second; move adds accelerate each time a row crosses
		/// the limit line and clamps at topSpeed, so the cap is reached on the 37th crossing (1000
		/// + 36 × 30 = 2080, then 2110 is clamped to 2100).
		/// </summary>
		private int speed = 1000;
		private int accelerate = 30;
		private int topSpeed = 2100;

		private float tileWidth;
		private float tileHeight;
		private Camera camera;
		private bool isGameOver = false;
		/// <summary>
		/// isDeleteStart hides the start label once, on the first tapped black tile; isAddStartMark
		/// limits that label to the first generated black tile.
		/// </summary>
		private bool isDeleteStart = false;
		private bool isAddStartMark = false;

		// Use this for initialization
		void Start ()
		{
				AdPlugin.showAd ();
				FlurryPlugin.logEvent ("StartFireGame");
				uiPanel.SetActive (true);
				// First launch only: set to full the sound volume that every PlayOneShot call
				// reads.
				if (PlayerPrefs.GetInt ("IS_LOADED") == 0) {
						PlayerPrefs.SetInt ("IS_LOADED", 1);
						PlayerPrefs.SetFloat ("SOUND", 1);
				}
				// Camera
				camera = NGUITools.FindCameraForLayer (gameObject.layer);

				// Reset time scale and the shared flags, since retry reloads the scene and
				// PlayerPrefs values persist across loads.
				Time.timeScale = 1;
				PlayerPrefs.SetInt ("IS_STARTING", 0);
				PlayerPrefs.SetInt ("IS_GAME_OVER", 0);
		
				// Create RowArray
				rowArray = new ArrayList ();

				// Calculate tile
				float ratio = (float)Screen.height / Screen.width;
				// Height is fixed at 2048 units and the width follows the screen aspect. On a
				// 1080x1920 screen ratio is about 1.78, orthWidth about 1152 and tileWidth
				// 192, while tileHeight is 2048 / 6, about 341.
				float orthHeight = 2048;
				float orthWidth = orthHeight / ratio;
				tileWidth = orthWidth / 6;
				tileHeight = orthHeight / 6;

				// startY rises by one tileHeight before each row is placed, so row 0 sits at -2.5
				// tile heights and row 7 at 4.5, all above the -3.5 limit line used in move.
				float startY = 0 - 3.5f * tileHeight;

				for (int i = 0; i < 8; ++i) {
						//Row
						GameObject row = Instantiate (rowPrefab, transform.position, transform.rotation) as GameObject;
						row.transform.parent = transform;
						row.transform.localScale = new Vector3 (1, 1, 1);
						for (int j = 0; j < 6; ++j) {
								// Tile
								GameObject tile = Instantiate (tilePrefab, transform.position, transform.rotation) as GameObject;
								tile.transform.parent = row.transform;
								tile.transform.localScale = new Vector3 (1, 1, 1);
								UITexture uiTexture = tile.GetComponent<UITexture> ();
								// Each texture is 4 units smaller than its cell on both axes,
								// leaving a gap between neighbouring tiles.
								uiTexture.width = Mathf.CeilToInt (tileWidth) - 4;
								uiTexture.height = Mathf.CeilToInt (tileHeight) - 4;
								// Only the column is recorded; rows are told apart by their
								// parent.
								tile.GetComponent<TileScript> ().tileLocation = new Vector2 (j, 0);
						}

						//Random Black
						addRandomBlack (row);

						startY = startY + tileHeight;
			
						row.transform.localPosition += new Vector3 (0, startY, 0);
			
						rowArray.Add (row);

				}

				// Best label
				int bestScore = PlayerPrefs.GetInt ("FIRE_BEST_SCORE");
				UILabel bestUILabel = bestLabel.GetComponent<UILabel> ();
				bestUILabel.text = "" + bestScore;

				// The lowest row is the first one the player must tap.
				currentRow = rowArray [0] as GameObject;
				currentRowNo = 0;

				modeLabel.GetComponent<UILabel>().text = LocalizationPlugin.getLocalString(PlayerPrefs.GetString("GAME_MODE")) + LocalizationPlugin.getLocalString(" Mode");

				infoLabel.GetComponent<UILabel> ().text = LocalizationPlugin.getLocalString ("Tap the lowest black tiles\nDon't miss one\nDon't tap any other tile");

				Invoke ("screenshot", 0.5f);
		}
		// Update is called once per frame
		void Update ()
		{
				if (isGameOver == true) {
						return;
				}
				// The first tap in input sets this flag, so the instruction label and movement
				// wait for it; input still runs every frame so that the first tap can arrive.
				if (PlayerPrefs.GetInt ("IS_STARTING") == 1) {
						infoLabel.SetActive (false);
				}

				if (PlayerPrefs.GetInt ("IS_STARTING") == 1) {
						move ();
				}
				input ();
		}

		void move ()
		{
				// Move rows
				for (int i = 0; i < 8; ++i) {
						GameObject row = rowArray [i] as GameObject;
						row.transform.localPosition -= new Vector3 (0, Time.deltaTime * speed, 0);
				}
				// Check rows
				for (int i = 0; i < 8; ++i) {
						GameObject row = rowArray [i] as GameObject;
						// A row is recycled once it drops below -3.5 tile heights, the bottom edge
						// of the stack built in Start.
						float limitLine = -tileHeight * 7 / 2;
						if (row.transform.localPosition.y < limitLine) {
								// A row still holding a black tile was missed: that tile turns
								// red, the board slides back one row so the miss stays visible,
								// and the round ends.
								if (checkBlackTile (row) == true) {
										backStep ();
										gameOver ();
								} else {
										// Otherwise lift the row by the full height of eight rows,
										// back to the top, and give it a fresh black tile.
										row.transform.localPosition += new Vector3 (0, tileHeight * 8, 0);
										addRandomBlack (row);
								}
								speed += accelerate;
								if (speed > topSpeed) {
										speed = topSpeed;
								}
						}
				}
		}

		void input ()
		{
				if (PlayerPrefs.GetInt ("IS_GAME_OVER") == 1) {
						return;
				}
		
				// Only the first touch in its Began phase counts, so each press is handled once.
				if (Input.touchCount > 0) {
						Touch touch = Input.touches [0];
						if (touch.phase == TouchPhase.Began) {
								Ray ray = camera.ScreenPointToRay (touch.position);
								RaycastHit hit;
								// Touches that hit UI or option colliders are not treated as tile
								// taps.
								if (Physics.Raycast (ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer ("UILayer"))) {				
										Debug.Log ("UI Clicked");
										return;
								}
								if (Physics.Raycast (ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer ("OptionLayer"))) {				
										Debug.Log ("Option Clicked");
										return;
								}
								// The first tile tap starts the round, its sound and the
								// background music, and is then judged like any other tile tap.
								if (PlayerPrefs.GetInt ("IS_STARTING") == 0) {
										PlayerPrefs.SetInt ("IS_STARTING", 1);
										infoLabel.SetActive (false);		
										GetComponent<AudioSource> ().PlayOneShot (clickSound, PlayerPrefs.GetFloat ("SOUND"));
										transform.parent.FindChild ("Background").gameObject.GetComponent<MusicScript> ().playMusic ();
								}
								// The screen splits into six equal vertical bands, one per column;
								// on a 1080-wide screen, x = 500 falls between 360 and 540 and
								// selects child 2. Child 0 is the fallback.
								float screenWidth = Screen.width;
								float position = touch.position.x;
								GameObject aTile = currentRow.transform.GetChild (0).gameObject;
								if (position < screenWidth * 1.0f / 6.0f) {
										aTile = currentRow.transform.GetChild (0).gameObject;
								}
								if (position >= screenWidth * 1.0f / 6.0f && position < screenWidth * 2.0f / 6.0f) {
										aTile = currentRow.transform.GetChild (1).gameObject;
								}
								if (position >= screenWidth * 2.0f / 6.0f && position < screenWidth * 3.0f / 6.0f) {
										aTile = currentRow.transform.GetChild (2).gameObject;
								}
								if (position >= screenWidth * 3.0f / 6.0f && position < screenWidth * 4.0f / 6.0f) {
										aTile = currentRow.transform.GetChild (3).gameObject;
								}
								if (position >= screenWidth * 4.0f / 6.0f && position < screenWidth * 5.0f / 6.0f) {
										aTile = currentRow.transform.GetChild (4).gameObject;
								}
								if (position >= screenWidth * 5.0f / 6.0f && position < screenWidth * 6.0f / 6.0f) {
										aTile = currentRow.transform.GetChild (5).gameObject;
								}
								clickTile (aTile);
						}
				}
		}

		void clickTile (GameObject aTile)
		{
				// A white tile turns red and ends the round, and a red tile also ends it; a black
				// tile turns green, scores and advances currentRow. Green tiles have no effect.
				TileType aTileType = aTile.GetComponent<TileScript> ().tileType;
				if (aTileType == TileType.White) {
						aTile.GetComponent<TileScript> ().tileType = TileType.Red;
						gameOver ();
				} else if (aTileType == TileType.Black) {
						aTile.GetComponent<TileScript> ().tileType = TileType.Green;
						addScore ();
			
						GetComponent<AudioSource> ().PlayOneShot (clickSound, PlayerPrefs.GetFloat ("SOUND"));
			
						//Next Current Row.
						nextCurrentRow ();

						// The first correct tap also hides the start label on that tile.
						if (isDeleteStart == false) {
								isDeleteStart = true;
								aTile.transform.Find ("Label").gameObject.SetActive (false);
						}
				}

				if(aTileType == TileType.Red){
						gameOver();
				}
		}

		void nextCurrentRow ()
		{
				currentRowNo++;
				// Wrapping matches rowArray, because rows are recycled in the same 0 to 7 order in
				// which they are tapped.
				if (currentRowNo >= 8) {
						currentRowNo = 0;
				}
				currentRow = rowArray [currentRowNo] as GameObject;
		}

		void addRandomBlack (GameObject row)
		{
				// Reset every tile to white so a recycled row loses its green or red state before
				// it gets one new black tile.
				for (int i = 0; i < row.transform.childCount; ++i) {
						GameObject aTile = row.transform.GetChild (i).gameObject;
						aTile.GetComponent<TileScript> ().tileType = TileType.White;
				}
		
				// The integer Random.Range excludes the upper bound, so the index runs from 0 to
				// 5.
				int blackIndex = Random.Range (0, 6);
				GameObject blackTile = row.transform.GetChild (blackIndex).gameObject;
				blackTile.GetComponent<TileScript> ().tileType = TileType.Black;
		
				// Add start mark.
				if (isAddStartMark == false) {
						isAddStartMark = true;
						blackTile.transform.Find ("Label").gameObject.SetActive (true);
						UILabel uiLabel = blackTile.transform.Find ("Label").gameObject.GetComponent<UILabel> ();
						uiLabel.fontSize -= uiLabel.fontSize / 3;
				}
		}

		bool checkBlackTile (GameObject row)
		{
				// Returns true if any black tile remains, and turns each such tile red to mark the
				// miss.
				bool isMissed = false;
				for (int i = 0; i < row.transform.childCount; ++i) {
						GameObject aTile = row.transform.GetChild (i).gameObject;
						if (aTile.GetComponent<TileScript> ().tileType == TileType.Black) {
								aTile.GetComponent<TileScript> ().tileType = TileType.Red;
								isMissed = true;
						}
				}			
				return isMissed;
		}

		void backStep ()
		{
				for (int i = 0; i < 8; ++i) {
						GameObject row = rowArray [i] as GameObject;
						// Tween every row up one tile height over 0.2 seconds, lifting the missed
						// row back above the limit line.
						Vector3 pos = row.transform.localPosition + new Vector3 (0, tileHeight, 0);
						TweenPosition.Begin (row, 0.2f, pos);
				}
		}
	
		public void gameOver ()
		{
				transform.parent.Find ("Background").gameObject.GetComponent<MusicScript> ().stopMusic ();		
				// isGameOver stops Update and IS_GAME_OVER stops input; both stay set until the
				// scene reloads.
				isGameOver = true;
				gameOverPanel.SetActive (true);

				PlayerPrefs.SetInt ("IS_GAME_OVER", 1);
		
				Invoke ("screenshot", 0.5f);
		
				//Best label
				UILabel uiScoreLabel = scoreLabel.GetComponent<UILabel> ();
				// The score label is the only store of the running score, so both this method and
				// addScore parse it back from text.
				int score = int.Parse (uiScoreLabel.text);
				PlayerPrefs.SetInt ("SCORE", score);
		
				GetComponent<AudioSource> ().PlayOneShot (errorSound, PlayerPrefs.GetFloat ("SOUND"));

				UILabel uiBestLabel = bestLabel.GetComponent<UILabel> ();
				int bestScore = int.Parse (uiBestLabel.text);
				// The leaderboard receives the larger of this score and the value on the best
				// label.
				if (bestScore > score) {
						score = bestScore;
				}
				LeaderboardPlugin.reportScore (score);
		}

		public void retry ()
		{
				// Reload the current scene; Start then resets the time scale and the flags.
				Application.LoadLevel (Application.loadedLevel);
		}
	
		public void addScore ()
		{
				UILabel uiLabel = scoreLabel.GetComponent<UILabel> ();
				int score = int.Parse (uiLabel.text);
				score++; 
				uiLabel.text = score + "";
		
				// Best label
				int bestScore = PlayerPrefs.GetInt ("FIRE_BEST_SCORE");
				// The best score is saved and shown as soon as it is beaten, not only at game
				// over.
				if (bestScore < score) {
						PlayerPrefs.SetInt ("FIRE_BEST_SCORE", score);
						UILabel bestUILabel = bestLabel.GetComponent<UILabel> ();
						bestUILabel.text = "" + score;
				}
		}

		void screenshot ()
		{
				Application.CaptureScreenshot ("Screenshot.png");
		}
}
