/*
 * Runs a tap-the-tiles mode in which six rows of four tiles scroll down at a speed that grows
 * every frame, and the player's result is the speed reached. Start builds the rows in a stack and
 * resets the shared PlayerPrefs flags. Once the first tile tap sets IS_STARTING, Update shows the
 * current speed and calls move, which shifts all rows down and recycles each row that passes the
 * bottom, or ends the game if that row's black tile was never tapped. input maps a touch to a tile
 * in currentRow, and clickTile either moves the target to the next row or ends the game. gameOver
 * saves the final speed and reports it.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// Rush mode: the result is speed, shown as speed/512 per second. Speed grows by 1 every frame
/// instead of per row.
/// </summary>
public class RushGameScript : MonoBehaviour {

	public GameObject tilePrefab;
	
	public GameObject rowPrefab;
	
	public ArrayList rowArray;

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

	private bool isDeleteStart;
	
	private bool isAddStartMark;

	public GameObject uiPanel;

	public GameObject modeLabel;

	#region Speed

	/// <summary>
	/// Scroll speed in world units per second. The shown record is speed/512, so 1024 shows as
	/// 2.000/s.
	/// </summary>
	private float speed = 1024f;

	/// <summary>
	/// move adds this once per call, so speed grows once per frame after the start. At 60 frames
	/// per second it gains 60 units/s every second, about 0.117/s on the label.
	/// </summary>
	private float accelerate = 1f;


	#endregion
	// Use this for initialization
	void Start () {

		AdPlugin.showAd();

		uiPanel.SetActive(true);

		FlurryPlugin.logEvent("StartRushGame");

		if (PlayerPrefs.GetInt("IS_LOADED") == 0) {
			PlayerPrefs.SetInt("IS_LOADED",1);
			PlayerPrefs.SetFloat("SOUND", 1);
		}

		camera = NGUITools.FindCameraForLayer(gameObject.layer);

		Time.timeScale = 1;
		
		PlayerPrefs.SetInt("IS_STARTING",0);
		PlayerPrefs.SetInt("IS_GAME_OVER",0);
		
		rowArray = new ArrayList();
		
		// On a 1080x1920 screen the ratio is 1.778, so the world is 1152 wide and each tile is
		// 288x512.
		float cameraRatio = (float)Screen.height / Screen.width;
		
		float worldHeight = 2048;
		
		float worldWidth = worldHeight / cameraRatio;
		
		tileWidth =  worldWidth / 4;
		tileHeight = worldHeight / 4;

		// The rows end at -1.5, -0.5, 0.5, 1.5, 2.5 and 3.5 tile heights, one tile apart.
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
				
				texture.width = Mathf.CeilToInt(tileWidth)-4;
				texture.height = Mathf.CeilToInt(tileHeight)-4;
				
				// The column index j matches the child order, which input relies on when it picks
				// a tile with GetChild.
				aTile.GetComponent<TileScript>().tileLocation = new Vector2(j,0);
			}
			
			addRandomBlack(aRow);
			
			positionY += tileHeight;
			
			aRow.transform.localPosition +=  new Vector3(0,positionY,0);
			
			rowArray.Add(aRow);
		}

		// GetFloat returns 0 when no best has been saved, so a first run shows 0.000/s.
		float bestRecord = PlayerPrefs.GetFloat("RUSH_BEST_RECORD");
		
		bestLabel.GetComponent<UILabel>().text = bestRecord.ToString("f3") + LocalizationPlugin.getLocalString("/s");

		// Row 0 is the lowest row, so the first tap must hit its black tile.
		currentRow = rowArray[0] as GameObject;
		
		currentRowNo = 0;

		modeLabel.GetComponent<UILabel>().text = LocalizationPlugin.getLocalString(PlayerPrefs.GetString("GAME_MODE")) + LocalizationPlugin.getLocalString(" Mode");

		scoreLabel.GetComponent<UILabel>().color = Color.red;
		scoreLabel.GetComponent<UILabel>().fontSize = 140;

		scoreLabel.GetComponent<UILabel>().text = "0.000" + LocalizationPlugin.getLocalString("/s");

		infoLabel.GetComponent<UILabel>().text = LocalizationPlugin.getLocalString("Tap the lowest black tiles\nDon't miss one\nDon't tap any other tile");

		Invoke("screenshot",0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		if (isGameOver) {
			return;
		}
		
		// Update stops either on this script's own flag or on the shared PlayerPrefs flag.
		if (PlayerPrefs.GetInt("IS_GAME_OVER") == 1) {
			return;
		}

		if (PlayerPrefs.GetInt("IS_STARTING") == 1) {

			infoLabel.SetActive(false);

			// 1024 units/s shows as 2.000/s. The best label only previews a new best here, and it
			// is saved in gameOver.
			float currentRecord = speed/512f;
			scoreLabel.GetComponent<UILabel>().text = currentRecord.ToString("f3") + LocalizationPlugin.getLocalString("/s");

			// The label is compared against the saved value, not against its own text, so it keeps
			// showing the live speed once the best is passed.
			float bestRecord = PlayerPrefs.GetFloat("RUSH_BEST_RECORD");
			if (currentRecord > bestRecord) {
				bestLabel.GetComponent<UILabel>().text = currentRecord.ToString("f3") + LocalizationPlugin.getLocalString("/s");
			}

		}

		if (PlayerPrefs.GetInt("IS_STARTING") == 1) {
			move();
			
		}
		
		input();
	}


	void move(){
		
		for (int i = 0; i < 6; i++) {
			
			GameObject aRow = rowArray[i] as GameObject;
			
			// All rows move by the same amount, so the one-tile spacing between them holds every
			// frame.
			aRow.transform.localPosition -= new Vector3(0,Time.deltaTime*speed,0);
			
		}
		
		for (int i = 0; i < 6; i++) {
			
			GameObject aRow = rowArray[i] as GameObject;
			
			float checkPositionY  = -tileHeight*5f/2f;
			
			// Only rows below the bottom edge are checked, and each is handled in the same frame
			// it crosses.
			if (aRow.transform.localPosition.y < checkPositionY) {

				// checkBlackTile also turns the missed tile Red before it returns true.
				if (checkBlackTile(aRow)) {
					// This tweens every row up one tile height over 0.2 seconds, bringing the
					// missed row back into view.
					backStep();
					
					gameOver();
				}else{
					
					// Rows keep their array order, so a row at -2.51 tile heights moves to 3.49,
					// one tile above the row that was highest.
					aRow.transform.localPosition +=  new Vector3(0, tileHeight*6f , 0);
					
					addRandomBlack(aRow);

					
				}
				
			}
		}

		// Acceleration is per frame, so the growth rate depends on the frame rate.
		speed += accelerate;

	}

	void input(){

		// Once any game over is flagged, touches are ignored before any raycast.
		if (PlayerPrefs.GetInt("IS_GAME_OVER") == 1) {
			return;
		}

		if (Input.touchCount > 0) {
			Touch touch = Input.touches[0];
			
			if (touch.phase == TouchPhase.Began){
				
				Ray ray = camera.ScreenPointToRay(touch.position);
				
				RaycastHit hit;
				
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
				
				float screenMax = Screen.width;
				
				float touchPosX = touch.position.x;
				
				// On a 1080-wide screen, x = 600 falls in [540, 810), so column 2 is chosen.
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
				
				// Only currentRow is tested, so a tap anywhere in a column hits that column's tile
				// in the target row.
				clickTile(clickedTile);

			}
		}
	}
	
	void clickTile(GameObject aTile){
		
		TileType type = aTile.GetComponent<TileScript>().tileType;
		
		// Tapping White marks it Red and ends the game. Tapping Black marks it Green and advances
		// the target row. Tapping Red ends the game.
		if (type == TileType.White) {
			aTile.GetComponent<TileScript>().tileType = TileType.Red;
			
			gameOver();
			
		}else if(type == TileType.Black){
			
			aTile.GetComponent<TileScript>().tileType = TileType.Green;
			
			addScore();
			
			GetComponent<AudioSource>().PlayOneShot(clickSound,PlayerPrefs.GetFloat("SOUND"));
			
			nextCurrentRow();
			
			// The start label is hidden only on the first correct tap.
			if (!isDeleteStart) {
				isDeleteStart = true;
				
				aTile.transform.Find("Label").gameObject.SetActive(false);
			}
			
		} if(type == TileType.Red){
			
			gameOver();
		}


		
	}
	
	void nextCurrentRow(){
		
		currentRowNo++;
		
		// Recycling keeps row i+1 directly above row i, with the rows treated as a ring, so row 5
		// is followed by row 0.
		if (currentRowNo >= 6) {
			currentRowNo = 0;
		}
		
		currentRow = rowArray[currentRowNo] as GameObject;
	}
	
	void addRandomBlack(GameObject row){
		
		for (int j = 0; j < row.transform.childCount; j++) {
			
			GameObject aTile = row.transform.GetChild(j).gameObject;
			
			aTile.GetComponent<TileScript>().tileType = TileType.White;
		}
		
		// Every column from 0 to 3 has the same chance of holding the black tile.
		int index = Random.Range(0,4);
		
		GameObject target = row.transform.GetChild(index).gameObject;
		
		target.GetComponent<TileScript>().tileType = TileType.Black;
		
		// Only the very first black tile ever placed shows the start label.
		if (!isAddStartMark) {
			isAddStartMark = true;
			
			target.transform.Find("Label").gameObject.SetActive(true);
		}
		
	}
	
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
			
			TweenPosition.Begin(aRow, 0.2f, targetPosition);
			
		}
	}
	
	public void gameOver(){

		transform.parent.Find("Background").gameObject.GetComponent<MusicScript>().stopMusic();

		isGameOver = true;

		gameOverPanel.SetActive(true);
		
		PlayerPrefs.SetInt("IS_GAME_OVER",1);

		Invoke("screenshot",0.5f);

		GetComponent<AudioSource>().PlayOneShot(errorSound,PlayerPrefs.GetFloat("SOUND"));

		float bestRecord = PlayerPrefs.GetFloat("RUSH_BEST_RECORD");
		
		// Uses the speed at the moment the game ends.
		float currentRecord = speed/512f;

		// The result is stored and reported as thousandths, rounded up, e.g. 2.5/s becomes 2500.
		PlayerPrefs.SetInt("SCORE",Mathf.CeilToInt(currentRecord*1000));

		// Only a higher speed replaces the saved best, which is kept as the raw per-second value.
		if (currentRecord > bestRecord) {
			PlayerPrefs.SetFloat("RUSH_BEST_RECORD", currentRecord);
		}

		LeaderboardPlugin.reportScore(Mathf.CeilToInt(currentRecord*1000));
	}
	
	public void retry(){
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// clickTile calls this on each correct tap, but it changes nothing, so the result depends only
	/// on speed.
	/// </summary>
	public void addScore(){
		
	}

	/// <summary>
	/// Start and gameOver each invoke this 0.5 seconds after they run.
	/// </summary>
	void screenshot(){
		Application.CaptureScreenshot("Screenshot.png");
	}
}
