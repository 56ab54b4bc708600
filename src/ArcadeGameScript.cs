/*
 * Runs an endless falling-tile game. Six rows of four tiles are built once and scroll downward
 * each frame after the first tap. When a row passes below the bottom limit, it is recycled to the
 * top. The player must tap the black tile in currentRow, and currentRow advances in a ring of six
 * that matches the recycling order. PlayerPrefs carries the shared flags: IS_STARTING gates
 * scrolling, IS_GAME_OVER blocks input, and the best score and last SCORE persist across runs.
 * gameOver freezes the loop and reports a score, and retry reloads the scene to reset everything.
 */
using UnityEngine;
using System.Collections;

public class ArcadeGameScript : MonoBehaviour {
	public GameObject tilePrefab;
	public GameObject rowPrefab;
	/// <summary>
	/// The six row objects in creation order, bottom to top. Recycled rows keep their index, so
	/// index order stays the ring order that nextCurrentRow walks.
	/// </summary>
	public ArrayList rowArray;
	private GameObject currentRow;
	private int currentRowNo;
	public GameObject gameOverPanel;
	public GameObject scoreLabel;
	public GameObject bestLabel;
	public AudioClip clickSound;
	public AudioClip errorSound;
	public GameObject uiPanel;
	public GameObject modeLabel;
	public GameObject infoLabel;

	/// <summary>
	/// Scroll speed in local units per second. move adds accelerate each time a row crosses the
	/// bottom limit and caps the result at topSpeed, so starting from 1000 it reaches the cap on
	/// the 37th crossing (1000 + 37*30 = 2110, clamped to 2100).
	/// </summary>
	private int speed = 1000;
	private int accelerate = 30;
	private int topSpeed = 2100;

	private float tileWidth;
	private float tileHeight;
	private Camera camera;

	/// <summary>
	/// isGameOver stops Update entirely. isDeleteStart and isAddStartMark ensure the start label is
	/// shown once and hidden once per scene load.
	/// </summary>
	private bool isGameOver;
	private bool isDeleteStart;
	private bool isAddStartMark;

	// Use this for initialization
	void Start () {
        AdPlugin.showAd();
		
		// mark
		FlurryPlugin.logEvent ("StartArcadeGame");
		
		uiPanel.SetActive (true);
		
        // On first launch the sound volume is set to full; SOUND is the volume scale passed to
        // every PlayOneShot.
        if (PlayerPrefs.GetInt("IS_LOADED") == 0)
        {
            PlayerPrefs.SetInt("IS_LOADED", 1);
            PlayerPrefs.SetFloat("SOUND", 1f);
        }
		
		camera = NGUITools.FindCameraForLayer(this.gameObject.layer);
		Time.timeScale = 1;
		
		// PlayerPrefs survive a scene reload, so these flags are cleared here; otherwise a
		// previous game over would keep input blocked after retry.
		PlayerPrefs.SetInt ("IS_STARTING", 0);
		PlayerPrefs.SetInt ("IS_GAME_OVER", 0);
		rowArray = new ArrayList ();
		
		float winHeight = Screen.height;
		float winWidth = Screen.width;
		// The tile area is 2048 units high, and its width is scaled by the aspect ratio; on a
		// 1920x1080 screen, ratio is about 1.78, atlasWidth about 1152, and each tile is 288x512.
		float ratio = winHeight / winWidth;
		// atlasheight=atlaswidth*winheight/winwidth
		float atlasHeight = 2048;
		float atlasWidth = atlasHeight / ratio;
		tileWidth = atlasWidth / 4;
		tileHeight = atlasHeight / 4;
		
		// Each row is raised one tile height before it is placed, so the six rows sit at -1.5,
		// -0.5, 0.5, 1.5, 2.5 and 3.5 tile heights.
		float rowPositionY = -2.5f * tileHeight;
		for (int row = 0; row < 6; row++) {
			GameObject rowObject = GameObject.Instantiate (rowPrefab, transform.position, transform.rotation)as GameObject;
			rowObject.transform.parent = transform;
			rowObject.transform.localScale = new Vector3 (1, 1, 1);
			for (int tile = 0; tile < 4; tile++) {
				GameObject tileObject = GameObject.Instantiate (tilePrefab, transform.position, transform.rotation)as GameObject;
				tileObject.transform.parent = rowObject.transform;
				tileObject.transform.localScale = new Vector3 (1, 1, 1);
				UITexture tileObjectTexture = tileObject.GetComponent<UITexture> ();
				// Each texture is 4 units smaller than its slot, leaving a gap between neighbours;
				// a 288x512 slot gives a 284x508 tile.
				tileObjectTexture.width = (int)(Mathf.Ceil (tileWidth) - 4);
				tileObjectTexture.height = (int)(Mathf.Ceil (tileHeight) - 4);

				tileObject.GetComponent<TileScript> ().tileLocation = new Vector2 (tile, 0);
			}
			addRandomBlack (rowObject);
			
			rowPositionY += tileHeight;
			rowObject.transform.localPosition += new Vector3 (0, rowPositionY, 0);
			rowArray.Add (rowObject);		
		}
		
		int bestScore = PlayerPrefs.GetInt ("ARCADE_BEST_SCORE");
		UILabel bestLabelText = bestLabel.GetComponent<UILabel> ();
		bestLabelText.text = "" + bestScore;

		// Row 0, at -1.5 tile heights, is the first row the player must tap.
		currentRow = rowArray [0] as GameObject;
		currentRowNo = 0;
		
		modeLabel.GetComponent<UILabel>().text = LocalizationPlugin.getLocalString(PlayerPrefs.GetString ("GAME_MODE")) + LocalizationPlugin.getLocalString(" Mode");
		infoLabel.GetComponent<UILabel>().text = LocalizationPlugin.getLocalString("Tap the lowest black tiles\nDon't miss one\nDon't tap any other tile");
		
		
		
		
		Invoke("screenshot", 0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		if (isGameOver) {
			return;
		}
		if (PlayerPrefs.GetInt ("IS_STARTING") == 1) {
			infoLabel.SetActive (false);
		}
		
		if (PlayerPrefs.GetInt ("IS_STARTING") == 1) {
			move ();
		}
		
		input ();
	}
	
	/// <summary>
	/// Moves every row down by speed times deltaTime, then tests each row against the limit of -2.5
	/// tile heights. A row that crosses with its black tile still untapped ends the game after
	/// backStep. Otherwise the row jumps up six tile heights to the top of the stack and gets a
	/// fresh black tile; with tileHeight 512 the limit is -1280, and a row at -1290 moves to 1782.
	/// </summary>
	void move ()
	{
		for (int i = 0; i < 6; i++) {
			GameObject tileRow = rowArray [i] as GameObject;
			tileRow.transform.localPosition -= new Vector3 (0, Time.deltaTime * speed, 0);
		}		
		for (int i = 0; i < 6; i++) {
			GameObject tileRow = rowArray [i] as GameObject;
			float rowLimitY = -tileHeight * 5 / 2;
			if (tileRow.transform.localPosition.y < rowLimitY) {
				if(checkBlackTile(tileRow)){
					backStep();
					gameOver();
				}else{
					tileRow.transform.localPosition += new Vector3(0, tileHeight * 6, 0);
					addRandomBlack(tileRow);
				}
				
				// Speed rises on every crossing, including the one that ends the game.
				speed += accelerate;
				if (speed > topSpeed) {
					speed = topSpeed;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Handles only the first touch, and only in its Began phase. Touches that hit UILayer or
	/// OptionLayer colliders are left to those controls. The first touch on the board sets
	/// IS_STARTING, which starts scrolling and music. The column comes from the touch x in quarters
	/// of the screen width and always refers to currentRow, so the vertical position is ignored; on
	/// a 1080-wide screen, x = 600 lies in [540, 810) and picks column 2.
	/// </summary>
	void input ()
	{
		if (PlayerPrefs.GetInt ("IS_GAME_OVER") == 1) {
			return;
		}
		if (Input.touchCount > 0) {
			Touch touch = Input.touches [0];
			if (touch.phase == TouchPhase.Began) {
				// ray
				
				Ray ray = camera.ScreenPointToRay (touch.position);
				
				RaycastHit hit ;
				if(Physics.Raycast(ray,out hit, float.PositiveInfinity,  (1 << LayerMask.NameToLayer("UILayer")))){
					Debug.Log("UI Clicked");
					return ;
				}

				if(Physics.Raycast(ray,out hit, float.PositiveInfinity,  (1 << LayerMask.NameToLayer("OptionLayer")))){
					Debug.Log("Option Clicked");
					return ;
				}
				
				
				if (PlayerPrefs.GetInt ("IS_STARTING") == 0) {
					PlayerPrefs.SetInt ("IS_STARTING", 1);
					// hide the info label
					infoLabel.SetActive (false);
					GetComponent<AudioSource>().PlayOneShot(clickSound, PlayerPrefs.GetFloat("SOUND"));
					transform.parent.FindChild ("Background").gameObject.GetComponent<MusicScript> ().playMusic ();
				}
				float winWidth = Screen.width;
				float x = touch.position.x;
				// Column 0 is the default, which also covers an x at or beyond the screen width
				// that no branch matches.
				GameObject aTile = currentRow.transform.GetChild (0).gameObject;
				if (x < winWidth * 1 / 4) {
					aTile = currentRow.transform.GetChild (0).gameObject;
				} else if (x >= winWidth * 1 / 4 && x < winWidth * 2 / 4) {
					aTile = currentRow.transform.GetChild (1).gameObject;
				} else if (x >= winWidth * 2 / 4 && x < winWidth * 3 / 4) {
					aTile = currentRow.transform.GetChild (2).gameObject;
				} else if (x >= winWidth * 3 / 4 && x < winWidth * 4 / 4) {
					aTile = currentRow.transform.GetChild (3).gameObject;
				}
				clickTile (aTile);
			}
		}
	}
	
	/// <summary>
	/// A white tile turns red and ends the game. A black tile turns green, scores, plays the click
	/// and advances currentRow. The first correct tap is always on row 0, so it hides the label
	/// that addRandomBlack put on that row's black tile.
	/// </summary>
	void clickTile (GameObject aTile)
	{
		TileType tileType = aTile.GetComponent<TileScript> ().tileType;
		if (tileType == TileType.White) {
			aTile.GetComponent<TileScript> ().tileType = TileType.Red;
			gameOver();
		} else if (tileType == TileType.Black) {
			aTile.GetComponent<TileScript> ().tileType = TileType.Green;
			addScore();
			GetComponent<AudioSource>().PlayOneShot(clickSound, PlayerPrefs.GetFloat("SOUND"));
			// get next line
			nextCurrentRow ();
			
			if(!isDeleteStart){
				isDeleteStart = true;
				aTile.transform.Find("Label").gameObject.SetActive(false);
			}

		}
		
		// Compares the type read on entry rather than the one just assigned, so a white tile
		// turned red is not sent to gameOver twice.
		if(tileType == TileType.Red){
			gameOver();
		}
	}
	
	/// <summary>
	/// Advances through the ring 0 to 5 and wraps from 5 back to 0.
	/// </summary>
	void nextCurrentRow ()
	{
		currentRowNo ++;
		if (currentRowNo >= 6) {
			currentRowNo = 0;
		}
		
		currentRow = rowArray [currentRowNo] as GameObject;
	}
	
	/// <summary>
	/// Resets the row to all white and makes one random column black; the integer Random.Range(0,
	/// 4) yields 0 to 3. Only the very first call, for row 0 in Start, shows the start label.
	/// </summary>
	void addRandomBlack (GameObject row)
	{
		for (int i = 0; i < row.transform.childCount; i++) {
			GameObject aTile = row.transform.GetChild (i).gameObject;
			aTile.GetComponent<TileScript> ().tileType = TileType.White;
		}
		
		int blackIndex = Random.Range (0, 4);
		GameObject blackTile = row.transform.GetChild (blackIndex).gameObject;
		blackTile.GetComponent<TileScript> ().tileType = TileType.Black;
		
		if(!isAddStartMark){
			isAddStartMark = true;
			blackTile.transform.Find("Label").gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Reports whether any tile is still black, marking each such tile red as it goes.
	/// </summary>
	bool checkBlackTile(GameObject row){
		bool result = false;
		for (int i = 0; i < row.transform.childCount; i++) {
			GameObject aTile = row.transform.GetChild (i).gameObject;
			if (aTile.GetComponent<TileScript> ().tileType == TileType.Black) {
				aTile.GetComponent<TileScript> ().tileType = TileType.Red;
				result = true;
			}
		}
		return result;
	}
	
	/// <summary>
	/// Tweens every row up one tile height over 0.2 s, which lifts the missed row back above the
	/// limit.
	/// </summary>
	void backStep(){
		for (int i = 0; i < 6; i++) {
			GameObject tileRow = rowArray [i] as GameObject;
			Vector3 toPosition = tileRow.transform.localPosition + new Vector3(0, tileHeight, 0);
			TweenPosition.Begin(tileRow, 0.2f, toPosition);
		}
	}

	/// <summary>
	/// Stops music, blocks further updates and input, and stores this run's score in SCORE. It then
	/// reports the larger of that score and the best label; for example, a score of 12 with a best
	/// of 30 reports 30.
	/// </summary>
	public void gameOver ()
	{
		transform.parent.Find("Background").gameObject.GetComponent<MusicScript>().stopMusic();
		isGameOver = true;
		gameOverPanel.SetActive (true);
		PlayerPrefs.SetInt ("IS_GAME_OVER", 1);
		
		Invoke("screenshot", 0.5f);
		
		UILabel scoreLabelText = scoreLabel.GetComponent<UILabel> ();
		// int.Parse throws unless the label holds an integer string, so the score label must start
		// numeric.
		int score = int.Parse(scoreLabelText.text);
		PlayerPrefs.SetInt("SCORE", score);
		
		GetComponent<AudioSource>().PlayOneShot(errorSound, PlayerPrefs.GetFloat("SOUND"));
		UILabel bestScoreLabelText = bestLabel.GetComponent<UILabel> ();
		int bestScore = int.Parse(bestScoreLabelText.text);
		if(bestScore > score){
			score = bestScore;
		}
		LeaderboardPlugin.reportScore(score);
	}
	
	/// <summary>
	/// Reloading the scene rebuilds the rows and resets every field through Start.
	/// </summary>
	public void retry(){
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Increments the score shown in the label. When the score passes ARCADE_BEST_SCORE, it saves
	/// the new best and updates the best label, so the best label is never below the current score.
	/// </summary>
	public void addScore(){
		UILabel scoreLabelText = scoreLabel.GetComponent<UILabel>();
		int score = int.Parse(scoreLabelText.text);
		score ++;
		scoreLabelText.text = score + "";
		int bestScore = PlayerPrefs.GetInt ("ARCADE_BEST_SCORE");
		if (bestScore < score) {
			PlayerPrefs.SetInt ("ARCADE_BEST_SCORE", score);
			UILabel bestLabelText = bestLabel.GetComponent<UILabel> ();
			bestLabelText.text = "" + score;
		}
		
	}
	
	/// <summary>
	/// Each capture writes the same file name, replacing the previous one.
	/// </summary>
	void screenshot(){
		Application.CaptureScreenshot("Screenshot.png");
	}
}
