/*
 * Runs a timed round in which the player taps the black tile in the lowest row, 50 times in total.
 * Start builds six rows of four tiles, puts one black tile in each row and makes row 0 current. A
 * hit on a black tile counts toward the progress bar, tweens every row down through move and
 * advances the current row. refreshRow, called each frame, lifts the row that reached the bottom
 * back to the top and refills it. A white or red tap ends the round, and so does the 50th hit,
 * which counts as a success and stores the time and best record.
 */
using UnityEngine;
using System.Collections;

public class ClassicGameScript : MonoBehaviour {
	
	//Classes
    public GameObject tilePrefab;
	public GameObject rowPrefab;
	/// <summary>
	/// Holds the six rows in creation order, bottom first; rows are recycled by moving them rather
	/// than reordering, so currentRowNo walks this list cyclically.
	/// </summary>
	public ArrayList rowArray;
	private GameObject currentRow;
	private int currentRowNo;
	
	//UI
	public GameObject gameOverPanel;
	public GameObject scoreLabel;
	public GameObject bestLabel;
	public AudioClip clickSound;
	public AudioClip errorSound;
	public GameObject infoLabel;
	public GameObject uiPanel;
	public GameObject modeLabel;
	
	//Values
	private float tileWidth; 
	private float tileHeight;
	private Camera camera;
	private float startTime;
	private float passTime;
	public GameObject progress;
	private int speed = 1000;
	private int accelerate = 30;
	private int topSpeed = 2100;
	private float currentCount; //current
	/// <summary>
	/// Serves twice: as the cap on black tiles ever placed, compared with addCount, and as the
	/// number of hits that finish the round, compared with currentCount.
	/// </summary>
	private float totalCount = 50; //full clear
	private float addCount; //create
	private bool isFinished;
	private bool isGameOver;
	private bool isDeleteStart;
	private bool isAddStartMark;
	
	// Use this for initialization
	void Start () {
		
		AdPlugin.showAd();
		uiPanel.SetActive(true);
		FlurryPlugin.logEvent("StartClassicGame");
		
        // GetInt yields 0 for a key never written, so the first launch stores full volume, which
        // every PlayOneShot here uses as its volume scale.
        if(PlayerPrefs.GetInt("IS_LOADED") == 0)
        {
            PlayerPrefs.SetInt("IS_LOADED",1);
            PlayerPrefs.SetFloat("SOUND",1f);
        }
		
		this.camera = NGUITools.FindCameraForLayer(gameObject.layer);
		
		
		// The timer reads Time.time, which follows the time scale, so a scale of 1 is needed for
		// the round to be timed in real seconds.
		Time.timeScale = 1f;
		// These PlayerPrefs flags gate the timer display, the first-tap start and the input
		// handling.
		PlayerPrefs.SetInt("IS_STARTING",0);
		PlayerPrefs.SetInt("IS_GAME_OVER",0);
		
		rowArray = new ArrayList();
		
		// Tiles are sized for a 2048-unit screen height. For a 1920x1080 screen, ratio is 1.778,
		// width is 1152, so tiles are 288 wide by 512 tall.
		float ratio =  (float)Screen.height / Screen.width;
        float height = 2048f;
        float width = height / ratio;
		
		this.tileWidth = width / 4f;
		this.tileHeight  = height / 4f;
		
		//first 2/3
        float rowOffset = - 2.5f * tileHeight;
		// Rows start one and a half tileHeights below the origin and stack upward one tileHeight
		// apart; with 512 tall tiles they sit at y = -768, -256, 256, 768, 1280 and 1792, so row 0
		// is the lowest.
		for(int i = 0; i < 6; i++)
		{
			// create new row
			GameObject row = Instantiate(rowPrefab,transform.position,transform.rotation) as GameObject;
			row.transform.parent = transform;
			row.transform.localScale = new Vector3(1f,1f,1f);
			
			// create new tiles
			for(int j = 0; j < 4; j++)
			{
				GameObject tile = Instantiate(tilePrefab,transform.position,transform.rotation) as GameObject;
				tile.transform.parent = row.transform;
				tile.transform.localScale = new Vector3(1f,1f,1f);
                
                UITexture tileTexture = tile.GetComponent<UITexture>();
                // Shrinking each texture by 4 leaves a visible gap between tiles: a 288 by 512
                // cell is drawn 284 by 508.
                tileTexture.width = Mathf.CeilToInt(tileWidth) - 4;
                tileTexture.height = Mathf.CeilToInt(tileHeight) - 4;
               
				tile.GetComponent<TileScript>().tileLocation = new Vector2(j,0f);
			}
			// final add random black
			this.addRandomBlack(row);
			
			// collection
			rowOffset += tileHeight;
			row.transform.localPosition += new Vector3(0,rowOffset,0);
			rowArray.Add(row);
		}
		
		// show best 
		float best = PlayerPrefs.GetFloat("CLASSIC_BEST_RECORD");
		// GetFloat yields 0 when no record exists, which shows as 0.000".
		bestLabel.GetComponent<UILabel>().text = best.ToString("f3")+"\"";

		this.currentRow = rowArray[0] as GameObject;
		this.currentRowNo = 0;
		modeLabel.GetComponent<UILabel>().text = LocalizationPlugin.getLocalString(PlayerPrefs.GetString("GAME_MODE")) + LocalizationPlugin.getLocalString(" Mode");
		scoreLabel.GetComponent<UILabel>().color = Color.red;
		scoreLabel.GetComponent<UILabel>().fontSize = 140;
		scoreLabel.GetComponent<UILabel>().text = "0.000\"";
		progress.GetComponent<UITexture>().width = Mathf.CeilToInt(width);
		progress.transform.localPosition -= new Vector3(width / 2f,0,0);
		progress.transform.localScale = new Vector3(0f,1f,1f);
		infoLabel.GetComponent<UILabel>().text = LocalizationPlugin.getLocalString("Tap the lowest black tiles\nGet 50 ones as soon as possible\nDon't tap any other tile");
		Invoke("screenshot",0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		
		// After gameOver, neither the timer, row recycling nor input runs again; only retry, which
		// reloads the scene, restarts play.
		if(this.isGameOver)
		{
			return;
		}
		
		// refresh time
		if( PlayerPrefs.GetInt("IS_STARTING") == 1 )
		{
			infoLabel.SetActive(false);
			// passTime grows only while IS_STARTING is 1, and gameOver uses its last value as the
			// final time.
			passTime = Time.time - startTime;
			scoreLabel.GetComponent<UILabel>().text = passTime.ToString("f3")+"\"";
		}
		refreshRow();	
		input();
	}
	
	/// <summary>
	/// Tweens all six rows down by the distance that puts the current, just-tapped row exactly on
	/// the bottom limit of -2.5 tileHeight; from its start at -1.5 tileHeight that is one
	/// tileHeight, 512. Taking the distance from the row's live position keeps the spacing exact
	/// even for a tap during a running tween. It must run before nextCurrentRow, since it measures
	/// currentRow.
	/// </summary>
	void move()
	{
		// start to finish(bottom)
		float rowLimitY = - tileHeight * (6-1) / 2;
		float offsetY = currentRow.transform.localPosition.y - rowLimitY;
		for(int i = 0; i < 6; i++)
		{
			GameObject row = rowArray[i] as GameObject;
			Vector3 dest = row.transform.localPosition  - new Vector3(0,offsetY,0);
			
			TweenPosition.Begin(row,0.2f,dest);
		}
	}
	
	/// <summary>
	/// A row at or below the limit, which is the tapped row once its tween settles, jumps up six
	/// tileHeights, from -2.5 to 3.5 tileHeight, just above the highest row. It gets a new black
	/// tile while any remain to be placed.
	/// </summary>
	void refreshRow()
	{
		// start to finish(bottom)
		for(int i = 0; i < 6; i++)
		{
			GameObject row = rowArray[i] as GameObject;
			//floor, offset should over one, so we can modify some adapting
			float rowLimitY = - tileHeight * (6 - 1) / 2;
			if(row.transform.localPosition.y <= rowLimitY)
			{
				//the whole world should move toward up, we need a new world under the current one
				row.transform.localPosition += new Vector3(0,tileHeight * 6,0);
				Debug.Log("addRandomBlack");
				addRandomBlack(row);	
			}
		}
	}
	
	void input()
	{	
		if( PlayerPrefs.GetInt("IS_GAME_OVER") == 1)
		{
			return;
		}
		
		if(Input.touchCount > 0)
		{
			// Only the first touch is read, so other fingers touching down in the same frame are
			// ignored.
			Touch touch = Input.touches[0];
			if(touch.phase == TouchPhase.Began)
			{
				Ray ray;
				RaycastHit hit;		
				ray = camera.ScreenPointToRay(touch.position);
				
				// filter ui / option button / begin button
				if( Physics.Raycast(ray,out hit,Mathf.Infinity,1 << LayerMask.NameToLayer("UILayer")))
				{
					Debug.Log("UI Clicked");
					return;
				}
				if( Physics.Raycast(ray,out hit,Mathf.Infinity,1 << LayerMask.NameToLayer("OptionLayer")))
				{
					Debug.Log("Option Clicked");
					return;
				}
					// The first tile tap starts the music and the clock, and is still judged as a
					// tile tap below.
					if( PlayerPrefs.GetInt("IS_STARTING") == 0 )
					{
						PlayerPrefs.SetInt("IS_STARTING",1);
						//begin
						infoLabel.SetActive(false);
						GetComponent<AudioSource>().PlayOneShot(clickSound,PlayerPrefs.GetFloat("SOUND"));
						transform.parent.FindChild("Background").gameObject.GetComponent<MusicScript>().playMusic();
                        startTime = Time.time;
					}
						// sreen x different tile;
						float screenWidth = Screen.width;
						float x = touch.position.x;
						GameObject tile = currentRow.transform.GetChild(0).gameObject;
						if( x < screenWidth *1/4)
						{
							tile = currentRow.transform.GetChild(0).gameObject;
						}
						else if(x >= screenWidth *1/4 && x < screenWidth *2/4)
						{
							tile = currentRow.transform.GetChild(1).gameObject;
						}
						else if(x >= screenWidth *2/4 && x < screenWidth *3/4)
						{
							tile = currentRow.transform.GetChild(2).gameObject;
						}
						else if(x >= screenWidth *3/4 && x < screenWidth *4/4)
						{
							tile = currentRow.transform.GetChild(3).gameObject;
						}
		
						// check the tile type
						clickTile(tile);
			}
		}
	}
	
	// click the tile
	void clickTile(GameObject aTile)
	{
		// Only the current row is judged. A white tile is turned red before gameOver so the
		// mistaken tile stays marked.
		TileType type = aTile.GetComponent<TileScript>().tileType; 
		if(type == TileType.White)
		{
			aTile.GetComponent<TileScript>().tileType = TileType.Red;		
			// game over
			gameOver();		
		}
		else if(type == TileType.Black)
		{
			aTile.GetComponent<TileScript>().tileType = TileType.Green;
			// point
			addScore();
			GetComponent<AudioSource>().PlayOneShot(clickSound,PlayerPrefs.GetFloat("SOUND"));
			// move
			move();
			nextCurrentRow();
			// start to delete
			if(!isDeleteStart)
			{
				isDeleteStart = true;
				// The first hit always lands on row 0's black tile, whose Label addRandomBlack
				// switched on, so this hides the start hint.
				aTile.transform.Find("Label").gameObject.SetActive(false);
			}
		}
		// existing red tile
		if(type == TileType.Red)
		{
			gameOver();
		}
	}
	
	void nextCurrentRow()
	{
		this.currentRowNo ++;
		if(this.currentRowNo >= 6)
		{
			this.currentRowNo = 0;
		}
		
		this.currentRow = rowArray[this.currentRowNo] as GameObject;
	}
	
	void clearBlack(GameObject row)
	{
		for(int i = 0; i < row.transform.childCount; i++)
		{
			GameObject tile = row.transform.GetChild(i).gameObject;
			tile.GetComponent<TileScript>().tileType = TileType.White;
		}
	}
	
	/// <summary>
	/// Leaves untouched any row that still holds a black tile. Otherwise it whitens all four tiles
	/// and, while fewer than totalCount blacks have been placed, blackens one random column. After
	/// the 50th black, recycled rows stay all white. The very first black placed gets the start
	/// Label.
	/// </summary>
	void addRandomBlack(GameObject row)
	{
		for(int i = 0; i < row.transform.childCount; i++)
		{
			GameObject tile = row.transform.GetChild(i).gameObject;
			if(tile.GetComponent<TileScript>().tileType == TileType.Black)
			{
				return;
			}
		}
		
		for(int i = 0; i < row.transform.childCount; i++)
		{
			GameObject tile = row.transform.GetChild(i).gameObject;
			tile.GetComponent<TileScript>().tileType = TileType.White;
		}
		
		
		if(addCount < totalCount)
		{
			int randomNo = Random.Range(0,4);	
			GameObject blackTile = row.transform.GetChild(randomNo).gameObject;
			blackTile.GetComponent<TileScript>().tileType = TileType.Black;
			addCount ++;
			
			Debug.Log("addCount="+addCount);
			
			if(!isAddStartMark)
			{
				isAddStartMark = true;
				blackTile.transform.Find("Label").gameObject.SetActive(true);
			}
		}
	}
	
	bool checkBlackTile(GameObject row)
	{
		bool isExistBlackTile = false;
		for(int i = 0; i < row.transform.childCount; i++)
		{
			GameObject tile = row.transform.GetChild(i).gameObject;
			if(tile.GetComponent<TileScript>().tileType == TileType.Black)
			{
				tile.GetComponent<TileScript>().tileType = TileType.Red;
				isExistBlackTile = true;
			}
		}
		return isExistBlackTile;
	}
	
	void backStep()
	{
		for(int i = 0; i < 6; i++)
		{
			GameObject row = rowArray[i] as GameObject;
			Vector3 dest = row.transform.localPosition  +  new Vector3(0,tileHeight,0);
			TweenPosition.Begin(row,0.2f,dest);
		}
	}
	
	public void gameOver()
	{	
		transform.parent.Find("Background").gameObject.GetComponent<MusicScript>().stopMusic();
		
		this.isGameOver = true;
		
		PlayerPrefs.SetInt("IS_GAME_OVER",1);
		Invoke("screenshot",0.5f);
		// Stores the time in milliseconds, rounded up: 12.3456 seconds becomes 12346.
		PlayerPrefs.SetInt("SCORE",Mathf.CeilToInt(passTime * 1000f));
		
		if(isFinished)
		{
			gameOverPanel.transform.Find("GameOverLabel").gameObject.GetComponent<UILabel>().text = LocalizationPlugin.getLocalString("Succeed");
			gameOverPanel.SetActive(true);
			GetComponent<AudioSource>().PlayOneShot(clickSound,PlayerPrefs.GetFloat("SOUND"));
			
			float bestRecord = PlayerPrefs.GetFloat("CLASSIC_BEST_RECORD");		
			// A stored 0 means there is no record yet, so the first successful round always sets
			// one; lower times beat higher ones.
			if(passTime < bestRecord || bestRecord == 0)
			{
				bestRecord = passTime;
				PlayerPrefs.SetFloat("CLASSIC_BEST_RECORD",bestRecord);
				bestLabel.GetComponent<UILabel>().text = bestRecord.ToString("f3")+"\"";
			}
			// Reports the best time, not this round's time, in milliseconds rounded up.
			LeaderboardPlugin.reportScore(Mathf.CeilToInt(bestRecord*1000f));
		}
		else	
		{
			gameOverPanel.SetActive(true);
			GetComponent<AudioSource>().PlayOneShot(errorSound,PlayerPrefs.GetFloat("SOUND"));
			
		}
    }
	
	public void retry()
	{
		// Reloading the scene rebuilds the rows and runs Start again, which resets the PlayerPrefs
		// flags.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void addScore()
	{
		currentCount ++;
		// The bar's x scale follows the hits: 25 of 50 gives 0.5.
		progress.transform.localScale = new Vector3(currentCount/totalCount,1f,1f);
		
		// The 50th hit sets isFinished before calling gameOver, which picks the success branch.
		if(currentCount >= totalCount)
		{
			isFinished = true;
			gameOver();
		}
	}
	
	void screenshot()
	{
		Application.CaptureScreenshot("Screenshot.png");
	}
}
