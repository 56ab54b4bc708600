/*
 * Runs the same scrolling six-row tile loop, with a bomb variant. Once the score exceeds 6, a
 * newly filled row has a 1-in-10 chance that its dark tile is red instead of black. Tapping a red
 * tile ends the game, while a red row may scroll off safely because only black tiles count as
 * missed. Touches pick a tile by their vertical position on the board, not only within currentRow.
 * The best score is kept under BOMB_BEST_SCORE, and retry reloads the scene.
 */
using UnityEngine;
using System.Collections;

public class BombGameScript : MonoBehaviour {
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
	public GameObject uiPanel;
	public GameObject modeLabel;
	public GameObject infoLabel;

	/// <summary>
	/// Starts at 1000 units per second and rises by 30 per row crossing, capped at 2100.
	/// </summary>
	private int speed = 1000;
	private int accelerate = 30;
	private int topSpeed = 2100;

	private float tileWidth;
	private float tileHeight;
	private Camera camera;

	/// <summary>
	/// isGameOver halts Update. The two start flags ensure the start label is added and removed
	/// once per load.
	/// </summary>
	private bool isGameOver;
	private bool isDeleteStart;
	private bool isAddStartMark;

	// Use this for initialization
	void Start () {
        AdPlugin.showAd();
		
		uiPanel.SetActive (true);
		
		FlurryPlugin.logEvent ("StartBombGame");
        if (PlayerPrefs.GetInt("IS_LOADED") == 0)
        {
            PlayerPrefs.SetInt("IS_LOADED", 1);
            PlayerPrefs.SetFloat("SOUND", 1f);
        }
		
		camera = NGUITools.FindCameraForLayer(this.gameObject.layer);
		Time.timeScale = 1;
		
		// Cleared on each load because PlayerPrefs persist across scene reloads.
		PlayerPrefs.SetInt ("IS_STARTING", 0);
		PlayerPrefs.SetInt ("IS_GAME_OVER", 0);
		rowArray = new ArrayList ();
		
		float winHeight = Screen.height;
		float winWidth = Screen.width;
		// On a 2400x1080 screen, ratio is about 2.22, atlasWidth about 922, and each tile about
		// 230x512.
		float ratio = winHeight / winWidth;
		// atlasheight=atlaswidth*winheight/winwidth
		float atlasHeight = 2048;
		float atlasWidth = atlasHeight / ratio;
		tileWidth = atlasWidth / 4;
		tileHeight = atlasHeight / 4;
		
		// Rows end up at -1.5 through 3.5 tile heights, one tile height apart.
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
				// A 4-unit margin leaves visible gaps between tiles.
				tileObjectTexture.width = (int)(Mathf.Ceil (tileWidth) - 4);
				tileObjectTexture.height = (int)(Mathf.Ceil (tileHeight) - 4);
				
				
				tileObject.GetComponent<TileScript> ().tileLocation = new Vector2 (tile, 0);
			}
			addRandomBlack (rowObject);
			
			
			rowPositionY += tileHeight;
			rowObject.transform.localPosition += new Vector3 (0, rowPositionY, 0);
			rowArray.Add (rowObject);		
		}
		
		int bestScore = PlayerPrefs.GetInt ("BOMB_BEST_SCORE");
		UILabel bestLabelText = bestLabel.GetComponent<UILabel> ();
		bestLabelText.text = "" + bestScore;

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
	/// Shifts all rows down, then checks each against -2.5 tile heights. A row still holding a
	/// black tile triggers backStep and gameOver. Any other row, including a row with a red bomb,
	/// is lifted six tile heights and refilled. Spacing between rows is preserved because all rows
	/// move by the same amount.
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
				
				speed += accelerate;
				if (speed > topSpeed) {
					speed = topSpeed;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Ignores input after game over and acts only on the first touch's Began phase. UILayer and
	/// OptionLayer hits are skipped. The first board touch starts scrolling and music. The tile is
	/// then chosen by getClickTile, and touches that miss every row do nothing.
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
					transform.parent.FindChild("Background").gameObject.GetComponent<MusicScript> ().playMusic ();
				}
				float winWidth = Screen.width;
				float x = touch.position.x;
				float y = touch.position.y;
				
				// The world y of the touch, multiplied by 1024, is compared directly with row
				// localPosition.y; for example, world y 0.5 becomes 512.
				Vector3 worldPoint = camera.ScreenToWorldPoint(new Vector3(x, y, 0));
				
				Debug.Log("wx=" + (worldPoint.x * 1024) + ",wy=" + (worldPoint.y * 1024));
				
				GameObject aTile = getClickTile(x, worldPoint.y * 1024);
				if (aTile != null) {
					clickTile(aTile);
				}
			}
		}
	}
	
	/// <summary>
	/// Scans rows in array order and takes the first row whose centre is strictly within half a
	/// tile height of y. Because rows stay one tile height apart, at most one row qualifies. The
	/// column is chosen by x in quarters of the screen width. Returns null when no row matches or x
	/// is at or beyond the width. Example with tileHeight 512: y = 700 and a row at 768 differ by
	/// 68, which is under 256, so that row is picked.
	/// </summary>
	GameObject getClickTile (float x, float y){
		Debug.Log("x=" + x + ", y=" + y + ", tileHeight=" + tileHeight + ", tileWidth=" + tileWidth);
		for(int i = 0 ; i<6; i++){
			GameObject row = rowArray[i] as GameObject;
			float rowY = row.transform.localPosition.y;
			Debug.Log("rowY=" + rowY + ", clickY=" + y);
			float winWidth = Screen.width;
			if(Mathf.Abs(rowY - y) < tileHeight * 1 / 2){
				if(x < winWidth * 1 / 4){
					return row.transform.GetChild(0).gameObject;
				}else if(x>=winWidth * 1 / 4 && x < winWidth * 2 / 4){
					return row.transform.GetChild(1).gameObject;
				}else if(x>= winWidth * 2 / 4 && x < winWidth * 3 / 4){
					return row.transform.GetChild(2).gameObject;
				}else if(x>= winWidth * 3 / 4 && x < winWidth * 4 / 4){
					return row.transform.GetChild(3).gameObject;
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// White turns red and ends the game, and black turns green and scores. A red tile, including a
	/// bomb placed by addRandomBlack, ends the game as well.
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
			// The start label sits on the first row's black tile, whichever row is tapped first.
			if(!isDeleteStart){
				isDeleteStart = true;
				GameObject firstRow = rowArray[0] as GameObject;
				// Clears the label on every tile of row 0, whichever tile carried it.
				for (int i = 0; i < firstRow.transform.childCount; i++) {
					firstRow.transform.GetChild(i).Find("Label").gameObject.SetActive(false);
				}
			}
		}else if(tileType == TileType.Red){
			gameOver();
		}
	}
	
	/// <summary>
	/// Returns the tile in column aTileIndex of the row after currentRowNo, wrapping from 5 to 0.
	/// </summary>
	GameObject getNextTile (int aTileIndex)
	{
		int aRowNo = currentRowNo + 1;
		if (aRowNo >= 6) {
			aRowNo = 0;
		}
		GameObject aRow = rowArray [aRowNo] as GameObject;
		GameObject aTile = aRow.transform.GetChild (aTileIndex).gameObject;
		
		return aTile;
	}
	
	void nextCurrentRow ()
	{
		currentRowNo ++;
		if (currentRowNo >= 6) {
			currentRowNo = 0;
		}
		
		currentRow = rowArray [currentRowNo] as GameObject;
	}
	
	/// <summary>
	/// Whitens the row and darkens one random column from 0 to 3. It reads the current score from
	/// the label, so bombs can appear only from a score of 7 upward, with probability 1 in 10
	/// because Random.Range(0, 10) yields 0 to 9. A bomb replaces the black tile, leaving the row
	/// with no black tile. The first call happens at score 0, so the labelled start tile is always
	/// black.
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
		
		UILabel scoreLabelText = scoreLabel.GetComponent<UILabel>();
		int score = int.Parse(scoreLabelText.text);
		if(score > 6 && Random.Range(0, 10) == 0){
			blackTile.GetComponent<TileScript> ().tileType = TileType.Red;
		}
		
		if(!isAddStartMark){
			isAddStartMark = true;
			blackTile.transform.Find("Label").gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Only black tiles count, so a red bomb row lets the row pass the limit without ending the
	/// game. Each missed black tile is marked red.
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
	/// Lifts all rows one tile height over 0.2 s, so the missed row is back in view.
	/// </summary>
	void backStep(){
		for (int i = 0; i < 6; i++) {
			GameObject tileRow = rowArray [i] as GameObject;
			Vector3 toPosition = tileRow.transform.localPosition + new Vector3(0, tileHeight, 0);
			TweenPosition.Begin(tileRow, 0.2f, toPosition);
		}
	}

	/// <summary>
	/// Freezes play, shows the game over panel and stores SCORE. It then reports whichever is
	/// higher, this run's score or the best label's value.
	/// </summary>
	public void gameOver ()
	{
		transform.parent.Find("Background").gameObject.GetComponent<MusicScript>().stopMusic();
		isGameOver = true;
		gameOverPanel.SetActive (true);
		PlayerPrefs.SetInt ("IS_GAME_OVER", 1);
		
		Invoke("screenshot", 0.5f);
		
		UILabel scoreLabelText = scoreLabel.GetComponent<UILabel> ();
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
	
	public void retry(){
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Increments the label score and replaces BOMB_BEST_SCORE and the best label when the new
	/// score exceeds them.
	/// </summary>
	public void addScore(){
		UILabel scoreLabelText = scoreLabel.GetComponent<UILabel>();
		int score = int.Parse(scoreLabelText.text);
		score ++;
		scoreLabelText.text = score + "";
		int bestScore = PlayerPrefs.GetInt ("BOMB_BEST_SCORE");
		if (bestScore < score) {
			PlayerPrefs.SetInt ("BOMB_BEST_SCORE", score);
			UILabel bestLabelText = bestLabel.GetComponent<UILabel> ();
			bestLabelText.text = "" + score;
		}
		
	}
	
	/// <summary>
	/// Each call overwrites Screenshot.png.
	/// </summary>
	void screenshot(){
		Application.CaptureScreenshot("Screenshot.png");
	}
}
