/*
 * Runs a falling-tile mode. Six rows of four tiles are sized from the screen's aspect ratio, each
 * row with one black tile, and they scroll down after the first tap. A tap picks a column in
 * currentRow, which steps through rowArray in the same order rows are recycled. A row that drops
 * below the bottom line ends the game if its black tile was never tapped; otherwise it jumps to
 * the top with a new black tile. Start and end are shared through the IS_STARTING and IS_GAME_OVER
 * PlayerPrefs flags.
 */
using UnityEngine;
using System.Collections;

public class ReverseGameScript : MonoBehaviour {

	public GameObject tilePrefab;

	public GameObject rowPrefab;

	/// <summary>
	/// Rows in creation order, bottom row first; indices never change, only positions, so index
	/// wrapping in nextCurrentRow follows the recycling order.
	/// </summary>
	public ArrayList rowArray;

	/// <summary>
	/// Row whose column is checked on each tap; the touch's vertical position is never used.
	/// </summary>
	private GameObject currentRow;

	private int currentRowNo;

	private float tileWidth;

	private float tileHeight;

	public GameObject gameOverPanel;

	public GameObject scoreLabel;

	public GameObject bestLabel;

	public AudioClip clickSound;

	public AudioClip errorSound;

	public GameObject infoLabel;

	private new Camera camera;

	private bool isGameOver;

	/// <summary>
	/// Set on the first scored tap, which hides the start label on that tile.
	/// </summary>
	private bool isDeleteStart;

	/// <summary>
	/// Set once the first black tile is chosen, so only that tile ever shows the start label.
	/// </summary>
	private bool isAddStartMark;

	public GameObject uiPanel;

	public GameObject modeLabel;

	#region Speed

	/// <summary>
	/// Scroll speed in UI units per second; it grows by accelerate each time a row crosses the
	/// bottom line and stops at topSpeed, e.g. 1000 + 37 × 30 = 2110 is clamped to 2100 on the 37th
	/// crossing.
	/// </summary>
	private int speed = 1000;
	
	private int accelerate = 30;
	
	private int topSpeed = 2100;

	#endregion

	// Use this for initialization
	void Start () {
	
		AdPlugin.showAd();

		uiPanel.SetActive(true);

		FlurryPlugin.logEvent("StartReverseGame");

		// First launch only: sets the volume used by every PlayOneShot call to 1.
		if (PlayerPrefs.GetInt("IS_LOADED") == 0) {
			PlayerPrefs.SetInt("IS_LOADED",1);
			PlayerPrefs.SetFloat("SOUND", 1);
		}

		camera = NGUITools.FindCameraForLayer(gameObject.layer);

		Time.timeScale = 1;

		// Resets the shared flags so a reloaded scene waits for the first tap again.
		PlayerPrefs.SetInt("IS_STARTING",0);
		PlayerPrefs.SetInt("IS_GAME_OVER",0);

		rowArray = new ArrayList();
		
		float cameraRatio = (float)Screen.height / Screen.width;
		
		// Height is fixed at 2048 units and width follows the screen; e.g. a 1080 × 1920 screen
		// gives ratio 1.78, width 1152 and tiles of 288 × 512.
		float worldHeight = 2048;
		
		float worldWidth = worldHeight / cameraRatio;
		
		tileWidth =  worldWidth / 4;
		tileHeight = worldHeight / 4;

		// Incremented before each placement, so rows are offset by -1.5 to 3.5 tile heights,
		// bottom row first.
		float positionY = -2.5f * tileHeight;

		for (int i = 0; i < 6; i++) {

			GameObject aRow = (GameObject) Instantiate(rowPrefab,transform.position,transform.rotation);

			aRow.transform.parent = transform;

			aRow.transform.localScale = new Vector3(1,1,1);

			for (int j = 0; j < 4; j++) {

				GameObject aTile = (GameObject) Instantiate(tilePrefab,transform.position,transform.rotation);
				
				aTile.transform.parent = aRow.transform;
				
				aTile.transform.localScale = new Vector3(1,1,1);

				UITexture texture = aTile.GetComponent<UITexture>();
				
				// Four units smaller than the cell, leaving gaps between tiles.
				texture.width = Mathf.CeilToInt(tileWidth)-4;
				texture.height = Mathf.CeilToInt(tileHeight)-4;

				aTile.GetComponent<TileScript>().tileLocation = new Vector2(j,0);
			}

			addRandomBlack(aRow);

			positionY += tileHeight;

			aRow.transform.localPosition +=  new Vector3(0,positionY,0);

			rowArray.Add(aRow);
		}

		int bestScore = PlayerPrefs.GetInt("REVERSE_BEST_SCORE");

		UILabel textLabel = bestLabel.GetComponent<UILabel>();

		textLabel.text = bestScore+"";

		currentRow = rowArray[0] as GameObject;

		currentRowNo = 0;

		modeLabel.GetComponent<UILabel>().text = LocalizationPlugin.getLocalString(PlayerPrefs.GetString("GAME_MODE")) + LocalizationPlugin.getLocalString(" Mode");

		infoLabel.GetComponent<UILabel>().text = LocalizationPlugin.getLocalString("Tap the highest black tiles\nDon't miss one\nDon't tap any other tile");

		Invoke("screenshot",0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		if (isGameOver) {
			return;
		}

		// Set by input on the first tap that hits no UI or option collider.
		if (PlayerPrefs.GetInt("IS_STARTING") == 1) {
			infoLabel.SetActive(false);
		}

		if (PlayerPrefs.GetInt("IS_STARTING") == 1) {
			move();

		}

		input();
	}

	void move(){

		for (int i = 0; i < 6; i++) {
			
			GameObject aRow = rowArray[i] as GameObject;
			
			aRow.transform.localPosition -= new Vector3(0,Time.deltaTime*speed,0);

		}

		for (int i = 0; i < 6; i++) {

			GameObject aRow = rowArray[i] as GameObject;

			// Bottom line at -2.5 tile heights, one tile below the lowest row's starting offset.
			float checkPositionY  = -tileHeight*5f/2f;

			if (aRow.transform.localPosition.y < checkPositionY) {

				// An untapped black tile is a miss: it turns red, all rows ease back up one tile
				// height and the game ends.
				if (checkBlackTile(aRow)) {
					backStep();

					gameOver();
				}else{

					// Six tile heights is the whole stack, so the row lands directly above the
					// topmost one.
					aRow.transform.localPosition +=  new Vector3(0, tileHeight*6f , 0);

					addRandomBlack(aRow);

				}

				// Applied once per crossing row, on a miss as well.
				speed += accelerate;

				if( speed > topSpeed){
					speed = topSpeed;
				}
			}
		}
	}

	void input(){

		if (PlayerPrefs.GetInt("IS_GAME_OVER") == 1) {
			return;
		}

		if (Input.touchCount > 0) {
			Touch touch = Input.touches[0];
			
			if (touch.phase == TouchPhase.Began){
				
				Ray ray = camera.ScreenPointToRay(touch.position);

				RaycastHit hit;

				// Taps on UI or option colliders are left to those objects and never count as a
				// tile tap.
				if(Physics.Raycast(ray,out hit,Mathf.Infinity,1<<LayerMask.NameToLayer("UILayer"))){
					print("UI Clicked");
					return;
				}
				
				if(Physics.Raycast(ray,out hit,Mathf.Infinity,1<<LayerMask.NameToLayer("OptionLayer"))){
					print("Option Clicked");
					return;
				}

				if (PlayerPrefs.GetInt("IS_STARTING") == 0) {
					PlayerPrefs.SetInt("IS_STARTING",1);

					infoLabel.SetActive(false);

					GetComponent<AudioSource>().PlayOneShot(clickSound,PlayerPrefs.GetFloat("SOUND"));

					transform.parent.FindChild("Background").gameObject.GetComponent<MusicScript>().playMusic();
				}
				
				// The column is the touch's quarter of the screen width; e.g. width 1080 and x 600
				// lie in [540, 810) and pick child 2.
				float screenMax = Screen.width;
				
				float touchPosX = touch.position.x;
				
				GameObject clickedTile = currentRow.transform.GetChild(0).gameObject;
			
				if (touchPosX < screenMax*1f/4f) {
					clickedTile = currentRow.transform.GetChild(0).gameObject;
				}else if(touchPosX >= screenMax*1f/4f && touchPosX < screenMax*2f/4f){
					clickedTile = currentRow.transform.GetChild(1).gameObject;
				}else if(touchPosX >= screenMax*2f/4f && touchPosX < screenMax*3f/4f){
					clickedTile = currentRow.transform.GetChild(2).gameObject;
				}else if(touchPosX >= screenMax*3f/4f && touchPosX < screenMax*4f/4f){
					clickedTile = currentRow.transform.GetChild(3).gameObject;
				}

				clickTile(clickedTile);

			}
		}
	}

	/// <summary>
	/// A White tile turns Red and ends the game, as a Red one does; Black turns Green and scores.
	/// </summary>
	void clickTile(GameObject aTile){

		// Green tiles, already scored, match no branch and are ignored.
		TileType type = aTile.GetComponent<TileScript>().tileType;
		
		if (type == TileType.White) {
			aTile.GetComponent<TileScript>().tileType = TileType.Red;

			gameOver();
		
		}else if(type == TileType.Black){

			aTile.GetComponent<TileScript>().tileType = TileType.Green;

			addScore();

			GetComponent<AudioSource>().PlayOneShot(clickSound,PlayerPrefs.GetFloat("SOUND"));

			nextCurrentRow();

			if (!isDeleteStart) {
				isDeleteStart = true;

				aTile.transform.Find("Label").gameObject.SetActive(false);
			}

		}else if(type == TileType.Red){

			gameOver();
		}

	}

	void nextCurrentRow(){

		currentRowNo++;

		if (currentRowNo >= 6) {
			currentRowNo = 0;
		}

		currentRow = rowArray[currentRowNo] as GameObject;
	}

	void addRandomBlack(GameObject row){

		// Every tile is reset to white first, since a recycled row still carries green from its
		// last pass.
		for (int j = 0; j < row.transform.childCount; j++) {
			
			GameObject aTile = row.transform.GetChild(j).gameObject;
			
			aTile.GetComponent<TileScript>().tileType = TileType.White;
		}
		
		// The integer overload excludes the upper bound, giving columns 0 to 3.
		int index = Random.Range(0,4);
		
		GameObject target = row.transform.GetChild(index).gameObject;
		
		target.GetComponent<TileScript>().tileType = TileType.Black;

		if (!isAddStartMark) {
			isAddStartMark = true;

			target.transform.Find("Label").gameObject.SetActive(true);
			// A negative Y scale flips the label vertically.
			target.transform.Find("Label").localScale = new Vector3(1,-1,1);
		}

	}

	/// <summary>
	/// Returns true if any tile is still black, turning each such tile red.
	/// </summary>
	bool checkBlackTile(GameObject row){
		bool isMissed = false;

		for (int j = 0; j < row.transform.childCount; j++) {
			
			GameObject aTile = row.transform.GetChild(j).gameObject;

			if(aTile.GetComponent<TileScript>().tileType == TileType.Black){
				aTile.GetComponent<TileScript>().tileType = TileType.Red;
				isMissed = true;
			}
		}

		return isMissed;
	}

	void backStep(){

		for (int i = 0; i < 6; i++) {
			
			GameObject aRow = rowArray[i] as GameObject;

			Vector3 targetPosition = aRow.transform.localPosition + new Vector3(0,tileHeight,0);

			// Each row eases up one tile height over 0.2 seconds.
			TweenPosition.Begin(aRow, 0.2f, targetPosition);

		}
	}

	public void gameOver(){

		transform.parent.Find("Background").gameObject.GetComponent<MusicScript>().stopMusic();

		isGameOver = true;

		gameOverPanel.SetActive(true);

		PlayerPrefs.SetInt("IS_GAME_OVER",1);

		Invoke("screenshot",0.5f);

		UILabel scoreText = scoreLabel.GetComponent<UILabel>();

		// The score is read back from the label text, so that text must hold an integer.
		int currentScore = int.Parse(scoreText.text);
		
		PlayerPrefs.SetInt("SCORE",currentScore);

		GetComponent<AudioSource>().PlayOneShot(errorSound,PlayerPrefs.GetFloat("SOUND"));

		UILabel bestText = bestLabel.GetComponent<UILabel>();

		int bestScore = int.Parse(bestText.text);

		// Reports the larger of the shown best score and this run's score.
		if (bestScore > currentScore) {
			currentScore = bestScore;
		}

		LeaderboardPlugin.reportScore(currentScore);

	}

	public void retry(){
		Application.LoadLevel(Application.loadedLevel);
	}

	public void addScore(){

		UILabel scoreText = scoreLabel.GetComponent<UILabel>();

		int currentScore = int.Parse(scoreText.text);

		currentScore++;

		scoreText.text = currentScore + "";

		// The best score is stored and shown as soon as it is beaten, not only at game over.
		int bestScore = PlayerPrefs.GetInt("REVERSE_BEST_SCORE");
		
		if (bestScore < currentScore) {
			PlayerPrefs.SetInt("REVERSE_BEST_SCORE",currentScore);
			UILabel textLabel = bestLabel.GetComponent<UILabel>();
			
			textLabel.text = currentScore+"";
		}
	}

	void screenshot(){
		Application.CaptureScreenshot("Screenshot.png");
	}
}
