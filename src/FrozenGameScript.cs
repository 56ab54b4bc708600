/*
 * Runs a four-column tap game in which Start builds six rows of four tiles, each row holding one
 * black tile, stacked one tile height apart. After the first tap, Update scrolls every row down; a
 * row that leaves the bottom either ends the game if its black tile was missed or is lifted six
 * places with a new black tile, and each such row raises the speed. A tap is mapped by horizontal
 * position to a column of the current row only. clickTile then scores, thaws a frozen tile, moves
 * currentRowNo round the ring or ends the game. Start and pause state is shared through the
 * PlayerPrefs flags IS_STARTING and IS_GAME_OVER, and the score lives only as integer text in its
 * label.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the four-column Frozen mode with six recycled rows; a frozen black tile needs two taps.
/// </summary>
public class FrozenGameScript : MonoBehaviour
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

    public GameObject modeLabel;

		/// <summary>
		/// Speed is in local units per second and grows by accelerate for each recycled row, capped
		/// at topSpeed: 1000 plus 36 rows gives 2080, and the 37th row would give 2110, which is
		/// clamped to 2100.
		/// </summary>
		private int speed = 1000;
		private int accelerate = 30;
		private int topSpeed = 2100;

		private float tileWidth;
		private float tileHeight;
		private Camera camera;
		/// <summary>
		/// isGameOver stops Update entirely, while the two start flags make the start label appear
		/// on only the first black tile and disappear after the first correct tap.
		/// </summary>
		private bool isGameOver = false;
		private bool isDeleteStart = false;
		private bool isAddStartMark = false;
	
		// Use this for initialization
		void Start ()
		{
				AdPlugin.showAd ();
				FlurryPlugin.logEvent ("StartFrozenGame");
				uiPanel.SetActive (true);
				// On first launch this sets full sound volume, which every PlayOneShot below
				// reads.
				if (PlayerPrefs.GetInt ("IS_LOADED") == 0) {
						PlayerPrefs.SetInt ("IS_LOADED", 1);
						PlayerPrefs.SetFloat ("SOUND", 1);
				}
				// Camera
				camera = NGUITools.FindCameraForLayer (gameObject.layer);

				Time.timeScale = 1;
				// These flags are reset on every scene load, retry included, before any input is
				// read.
				PlayerPrefs.SetInt ("IS_STARTING", 0);
				PlayerPrefs.SetInt ("IS_GAME_OVER", 0);
		
				// Create RowArray
				rowArray = new ArrayList ();

				// Calculate tile
				float ratio = (float)Screen.height / Screen.width;
				float orthHeight = 2048;
				// On a 1080x1920 screen ratio is about 1.78, orthWidth about 1152 and tileWidth
				// 288.
				float orthWidth = orthHeight / ratio;
				// Same sizing as the six-column mode but in quarters: tileHeight is 2048 / 4 =
				// 512.
				tileWidth = orthWidth / 4;
				tileHeight = orthHeight / 4;

				// Row 0 starts at -1.5 tile heights and row 5 at +3.5.
				float startY = 0 - 2.5f * tileHeight;

				for (int i = 0; i < 6; ++i) {
						//Row
						GameObject row = Instantiate (rowPrefab, transform.position, transform.rotation) as GameObject;
						row.transform.parent = transform;
						row.transform.localScale = new Vector3 (1, 1, 1);
						for (int j = 0; j < 4; ++j) {
								// Tile
								GameObject tile = Instantiate (tilePrefab, transform.position, transform.rotation) as GameObject;
								tile.transform.parent = row.transform;
								tile.transform.localScale = new Vector3 (1, 1, 1);
								UITexture uiTexture = tile.GetComponent<UITexture> ();
								// Textures are drawn 4 units smaller than the cell so a gap shows
								// between tiles.
								uiTexture.width = Mathf.CeilToInt (tileWidth) - 4;
								uiTexture.height = Mathf.CeilToInt (tileHeight) - 4;
								// Only the column is stored; the row is the parent object, so y
								// stays 0.
								tile.GetComponent<TileScript> ().tileLocation = new Vector2 (j, 0);
                GameObject frozenTile = tile.transform.Find ("Frozen").gameObject;
                // The frozen overlay is sized to match the tile texture so it covers it exactly.
                frozenTile.GetComponent <UITexture>().width = uiTexture.width;
                frozenTile.GetComponent <UITexture>().height = uiTexture.height;
						}

						//Random Black
						addRandomBlack (row);
						
						startY = startY + tileHeight;
			
						row.transform.localPosition += new Vector3 (0, startY, 0);
			
						// Index order runs from the lowest row to the highest, which is the order
						// nextCurrentRow follows as rows are recycled.
						rowArray.Add (row);
				}

				// Best label
				int bestScore = PlayerPrefs.GetInt ("FROZEN_BEST_SCORE");
				UILabel bestUILabel = bestLabel.GetComponent<UILabel> ();
				bestUILabel.text = "" + bestScore;

				// Row 0 is the lowest row, so play begins there.
				currentRow = rowArray [0] as GameObject;
				currentRowNo = 0;

        modeLabel.GetComponent<UILabel>().text = LocalizationPlugin.getLocalString(PlayerPrefs.GetString("GAME_MODE")) + LocalizationPlugin.getLocalString(" Mode");

				infoLabel.GetComponent<UILabel> ().text = LocalizationPlugin.getLocalString ("Tap the lowest black tiles\nDon't miss one\nDon't tap any other tile");
				// Delayed so a frame with tiles is rendered before the screenshot is taken.
				Invoke ("screenshot", 0.5f);
		}
		// Update is called once per frame
		void Update ()
		{
				if (isGameOver == true) {
						return;
				}
				// IS_STARTING is set by the first tap in input(); rows only move after it.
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
				for (int i = 0; i < 6; ++i) {
						GameObject row = rowArray [i] as GameObject;
						row.transform.localPosition -= new Vector3 (0, Time.deltaTime * speed, 0);
				}
				// Check rows
				for (int i = 0; i < 6; ++i) {
						GameObject row = rowArray [i] as GameObject;
						// Off-screen line two and a half tiles below the centre; a surviving row
						// moves up six rows.
						float limitLine = -tileHeight * 5 / 2;
						if (row.transform.localPosition.y < limitLine) {
								if (checkBlackTile (row) == true) {
										backStep ();
										gameOver ();
								} else {
										// The limit here is -512 * 5 / 2 = -1280, so a row found
										// at -1281 is moved to +1791, just above the current top
										// row.
										row.transform.localPosition += new Vector3 (0, tileHeight * 6, 0);
										addRandomBlack (row);
								}
								// Speed rises once per row that leaves the screen, even on the
								// frame the game ends.
								speed += accelerate;
								if (speed > topSpeed) {
										speed = topSpeed;
								}
						}
				}
		}
		
		void input ()
		{
				// Blocks taps once gameOver has run, even though Update still calls here on that
				// frame.
				if (PlayerPrefs.GetInt ("IS_GAME_OVER") == 1) {
						return;
				}
		
				if (Input.touchCount > 0) {
						Touch touch = Input.touches [0];
						if (touch.phase == TouchPhase.Began) {
								Ray ray = camera.ScreenPointToRay (touch.position);
								RaycastHit hit;
								// Taps on UI or option buttons are consumed here so they never
								// count as a tile tap.
								if (Physics.Raycast (ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer ("UILayer"))) {				
										Debug.Log ("UI Clicked");
										return;
								}
								if (Physics.Raycast (ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer ("OptionLayer"))) {				
										Debug.Log ("Option Clicked");
										return;
								}
								if (PlayerPrefs.GetInt ("IS_STARTING") == 0) {
										PlayerPrefs.SetInt ("IS_STARTING", 1);
										infoLabel.SetActive (false);		
										GetComponent<AudioSource> ().PlayOneShot (clickSound, PlayerPrefs.GetFloat ("SOUND"));
										transform.parent.FindChild ("Background").gameObject.GetComponent<MusicScript> ().playMusic ();
								}
								// The column is the quarter of screen width the touch falls in; on
								// a 1080-wide screen x = 600 is at least 540 and below 810, so
								// child 2 is chosen. Only the current row is ever hit, whatever
								// its height on screen.
								float screenWidth = Screen.width;
								float position = touch.position.x;
								GameObject aTile = currentRow.transform.GetChild (0).gameObject;
								if (position < screenWidth * 1.0f / 4.0f) {
										aTile = currentRow.transform.GetChild (0).gameObject;
								}
								if (position >= screenWidth * 1.0f / 4.0f && position < screenWidth * 2.0f / 4.0f) {
										aTile = currentRow.transform.GetChild (1).gameObject;
								}
								if (position >= screenWidth * 2.0f / 4.0f && position < screenWidth * 3.0f / 4.0f) {
										aTile = currentRow.transform.GetChild (2).gameObject;
								}
								if (position >= screenWidth * 3.0f / 4.0f && position < screenWidth * 4.0f / 4.0f) {
										aTile = currentRow.transform.GetChild (3).gameObject;
								}
								clickTile (aTile);
						}
				}
		}
		
		void clickTile (GameObject aTile)
		{
				TileType aTileType = aTile.GetComponent<TileScript> ().tileType;
				// aTileType is read before any change, so a white tile turned red here does not
				// also trigger the red branch below.
				if (aTileType == TileType.White) {
						aTile.GetComponent<TileScript> ().tileType = TileType.Red;
						gameOver ();
				} else if (aTileType == TileType.Black) {
						// Each tap on a black tile scores, so a frozen tile gives two points.
						addScore ();
						
						GetComponent<AudioSource> ().PlayOneShot (clickSound, PlayerPrefs.GetFloat ("SOUND"));
						// The first tap only thaws the tile; the row stays current until the
						// second tap.
						if (aTile.GetComponent<TileScript>().isFrozen == true) {
								aTile.GetComponent<TileScript> ().isFrozen = false;
                return;
						}
						// Green marks the tile as played, so checkBlackTile no longer sees it as
						// missed when this row leaves the screen.
						aTile.GetComponent<TileScript> ().tileType = TileType.Green;
						//Next Current Row.
						nextCurrentRow ();
			
						if (isDeleteStart == false) {
								isDeleteStart = true;
								aTile.transform.Find ("Label").gameObject.SetActive (false);
						}
				}
				
				// Tapping a tile already shown red also ends the game.
				if(aTileType == TileType.Red){
						gameOver();
				}
		}
		
		void nextCurrentRow ()
		{
				currentRowNo++;
				// Wraps with the ring of six rows.
				if (currentRowNo >= 6) {
						currentRowNo = 0;
				}
				currentRow = rowArray [currentRowNo] as GameObject;
		}
		
		void addRandomBlack (GameObject row)
		{
				// All tiles are reset first, since recycled rows keep their old green or red
				// state.
				for (int i = 0; i < row.transform.childCount; ++i) {
						GameObject aTile = row.transform.GetChild (i).gameObject;
						aTile.GetComponent<TileScript> ().tileType = TileType.White;
				}
		
				// The score is read before this row's tap, so frozen tiles only start to appear
				// once the score passes 6, each with a one-in-six chance.
				int blackIndex = Random.Range (0, 4);
				GameObject blackTile = row.transform.GetChild (blackIndex).gameObject;
				blackTile.GetComponent<TileScript> ().tileType = TileType.Black;
				UILabel uiScoreLabel = scoreLabel.GetComponent<UILabel> ();
				// The score label must hold a plain integer, or this parse throws.
				int score = int.Parse (uiScoreLabel.text);

				if (score>6 && Random.Range(0, 6)==0) {
						blackTile.GetComponent<TileScript>().isFrozen = true;			
				}
				// Add start mark.
				if (isAddStartMark == false) {
						isAddStartMark = true;
						// The start label is shown only on the very first black tile that is
						// placed.
						blackTile.transform.Find ("Label").gameObject.SetActive (true);
				}
		}

		/// <summary>
		/// Returns true when a black tile is still unplayed as its row leaves, and turns any such
		/// tile red so it shows on the game-over screen.
		/// </summary>
		bool checkBlackTile (GameObject row)
		{
        bool isMissed = false;
				for (int i = 0; i < row.transform.childCount; ++i) {
						GameObject aTile = row.transform.GetChild (i).gameObject;
						if (aTile.GetComponent<TileScript> ().tileType == TileType.Black) {
								aTile.GetComponent<TileScript> ().tileType = TileType.Red;
                isMissed = true;
                // The frozen flag is cleared so the missed tile shows as plain red.
                aTile.GetComponent<TileScript>().isFrozen = false;
						}
				}			
                return isMissed;
		}
		
		void backStep ()
		{
				for (int i = 0; i < 6; ++i) {
						GameObject row = rowArray [i] as GameObject;
						// Moves every row up one tile so the missed tile can be seen again.
						Vector3 pos = row.transform.localPosition + new Vector3 (0, tileHeight, 0);
						// Each row slides up over 0.2 seconds.
						TweenPosition.Begin (row, 0.2f, pos);
				}
		}
		
		public void gameOver ()
		{
				transform.parent.Find ("Background").gameObject.GetComponent<MusicScript> ().stopMusic ();		
				isGameOver = true;
				gameOverPanel.SetActive (true);

				// This flag stops input() from taking further taps.
				PlayerPrefs.SetInt ("IS_GAME_OVER", 1);
		
				Invoke ("screenshot", 0.5f);
		
				//Best label
				UILabel uiScoreLabel = scoreLabel.GetComponent<UILabel> ();
				// The score is read back from its label text, then stored under SCORE.
				int score = int.Parse (uiScoreLabel.text);
				PlayerPrefs.SetInt ("SCORE", score);
		
				GetComponent<AudioSource> ().PlayOneShot (errorSound, PlayerPrefs.GetFloat ("SOUND"));
		
				UILabel uiBestLabel = bestLabel.GetComponent<UILabel> ();
				int bestScore = int.Parse (uiBestLabel.text);
				// The higher of this run and the stored best is reported.
				if (bestScore > score) {
						// Example: a run of 12 with a stored best of 40 reports 40.
						score = bestScore;
				}
				LeaderboardPlugin.reportScore (score);
		}
		
		public void retry ()
		{
				// Reloading the scene runs Start again, which rebuilds the rows and resets the
				// flags.
				Application.LoadLevel (Application.loadedLevel);
		}
		
		public void addScore ()
		{
				UILabel uiLabel = scoreLabel.GetComponent<UILabel> ();
				// The best score is saved as soon as it is beaten, so it survives even if the game
				// is quit mid-run.
				int score = int.Parse (uiLabel.text);
				score++; 
				uiLabel.text = score + "";
		
				// Best label
				int bestScore = PlayerPrefs.GetInt ("FROZEN_BEST_SCORE");
				if (bestScore < score) {
						PlayerPrefs.SetInt ("FROZEN_BEST_SCORE", score);
						UILabel bestUILabel = bestLabel.GetComponent<UILabel> ();
						bestUILabel.text = "" + score;
				}
		}
		
		void screenshot ()
		{
				// Each call writes to the same file name, so the latest capture replaces the
				// previous one.
				Application.CaptureScreenshot ("Screenshot.png");
		}
}
