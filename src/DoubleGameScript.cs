/*
 * Runs an endless mode in which rows scroll down on their own and every row carries two black
 * tiles. Start builds six stacked rows. Once the first tile tap sets IS_STARTING, each Update
 * calls move, which slides the rows, recycles cleared rows to the top and speeds up, and input,
 * which judges every touch that begins that frame against the current row's columns. The current
 * row advances only after both its black tiles are green. The score lives in the score label's
 * text and the best score in PlayerPrefs. gameOver reads both back when a white or red tile is
 * tapped or a row still holding black slips past the bottom.
 */
using UnityEngine;
using System.Collections;

public class DoubleGameScript : MonoBehaviour {
    
	//Classes
    public GameObject tilePrefab;
	public GameObject rowPrefab;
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
	/// <summary>
	/// Scroll speed in units per second; each row crossing the bottom adds accelerate, and the
	/// result is capped at topSpeed.
	/// </summary>
	private int speed = 1000;
	private int accelerate = 30;
	private int topSpeed = 2100;
	private bool isGameOver;
	private bool isDeleteStart;
	private bool isAddStartMark;
	
	// Use this for initialization
	void Start () {
		
		AdPlugin.showAd();
		uiPanel.SetActive(true);
		FlurryPlugin.logEvent("StartDoubleGame");
		
        // On first launch GetInt yields 0, so full sound volume is stored for all PlayOneShot
        // calls.
        if(PlayerPrefs.GetInt("IS_LOADED") == 0)
        {
            PlayerPrefs.SetInt("IS_LOADED",1);
            PlayerPrefs.SetFloat("SOUND",1f);
        }
		
		this.camera = NGUITools.FindCameraForLayer(gameObject.layer);
		
		Time.timeScale = 1f;
		PlayerPrefs.SetInt("IS_STARTING",0);
		PlayerPrefs.SetInt("IS_GAME_OVER",0);
		rowArray = new ArrayList();
		
		float ratio =  (float)Screen.height / Screen.width;
        float height = 2048f;
        float width = height / ratio;
		
		this.tileWidth = width / 4f;
		this.tileHeight  = height / 4f;
		
		//first 2/3
        float rowOffset = - 2.5f * tileHeight;
		// Same layout as the other mode: six rows one tileHeight apart, the lowest at -1.5
		// tileHeight.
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
		int best = PlayerPrefs.GetInt("DOUBLE_BEST_SCORE");
		UILabel bestUI = bestLabel.GetComponent<UILabel>();
		// The label must hold a plain integer, since addScore and gameOver parse it back.
		bestUI.text = ""+best;

		this.currentRow = rowArray[0] as GameObject;
		this.currentRowNo = 0;
		modeLabel.GetComponent<UILabel>().text = LocalizationPlugin.getLocalString(PlayerPrefs.GetString("GAME_MODE")) + LocalizationPlugin.getLocalString(" Mode");
		infoLabel.GetComponent<UILabel>().text = LocalizationPlugin.getLocalString("Tap the lowest black tiles\nDon't miss one\nDon't tap any other tile");
		Invoke("screenshot",0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(this.isGameOver)
		{
			return;
		}
		
		if( PlayerPrefs.GetInt("IS_STARTING") == 1 )
		{
			infoLabel.SetActive(false);
			
		}
		
		if( PlayerPrefs.GetInt("IS_STARTING") == 1)
		{
			// Rows stay still until the first tile tap sets IS_STARTING.
			move();
		}
		input();
		
	}
	
	void move()
	{
		// move navigate
		for(int i = 0; i < 6; i++)
		{
			GameObject row = rowArray[i] as GameObject;
			// Every row moves by the same frame-scaled amount: at 1000 units per second and 60
			// frames per second, that is about 16.7 units a frame.
			row.transform.localPosition -= new Vector3(0,Time.deltaTime * speed,0);
		}
		
		// start to finish(bottom)
		for(int i = 0; i < 6; i++)
		{
			GameObject row = rowArray[i] as GameObject;
			//floor
			float rowLimitY = - tileHeight * (6-1) / 2;
			// The limit is -2.5 tileHeight; a row counts as crossed only once it is strictly below
			// it.
			if(row.transform.localPosition.y < rowLimitY)
			{
				// red 
				if(checkBlackTile(row))
				{
					backStep();
					gameOver();
				}
				// move black
				else
				{
					// Adding six tileHeights to the row's current position keeps its overshoot
					// below the limit, so its spacing to the row above stays exact; it then gets
					// two new black tiles.
					row.transform.localPosition += new Vector3(0,tileHeight * 6,0);
					addRandomBlack(row);
				}
				
				
				// increase speed
				speed += accelerate;
				if(speed > topSpeed)
				{
					speed = topSpeed;
				}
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
			// Every touch that begins in this frame is handled until the game ends, so both black tiles
			// can be tapped together; a UI hit returns and skips any touches after it.
			for(int i = 0; i < Input.touchCount && !isGameOver; i++)
			{
				Touch touch = Input.touches[i];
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
						if( PlayerPrefs.GetInt("IS_STARTING") == 0 )
						{
							PlayerPrefs.SetInt("IS_STARTING",1);
							//begin
							infoLabel.SetActive(false);
							GetComponent<AudioSource>().PlayOneShot(clickSound,PlayerPrefs.GetFloat("SOUND"));
							transform.parent.FindChild("Background").gameObject.GetComponent<MusicScript>().playMusic();
						}
							// sreen x different tile;
							float screenWidth = Screen.width;
							float x = touch.position.x;
							// Tile 0 is the fallback when x matches no quarter, for instance x
							// equal to the full width.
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
				} //touch began
			}
		}
	}
	
	// click the tile
	void clickTile(GameObject aTile)
	{
		// A green tile matches no branch, so tapping an already-hit tile again does nothing.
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
			// next current row , current row never be black, or never disappear
			if(isCurrentRowClear())
			{
				nextCurrentRow();
			}
			// start to delete: the start label sits on one of the first row's two black tiles
			if(!isDeleteStart)
			{
				isDeleteStart = true;
				GameObject firstRow = rowArray[0] as GameObject;
				for(int i = 0; i < firstRow.transform.childCount; i++)
				{
					firstRow.transform.GetChild(i).Find("Label").gameObject.SetActive(false);
				}
			}
		}
		// existing red tile
		else if(type == TileType.Red)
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
	
	bool isCurrentRowClear()
	{
		// True once no tile in the current row is black.
		for(int i = 0; i < currentRow.transform.childCount; i++)
		{
			GameObject tile = currentRow.transform.GetChild(i).gameObject;
			if(tile.GetComponent<TileScript>().tileType == TileType.Black)
			{
				//jump the whole method
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Unlike a one-black row, this always refills: it whitens all four tiles, then blackens two
	/// distinct columns.
	/// </summary>
	void addRandomBlack(GameObject row)
	{
		for(int i = 0; i < row.transform.childCount; i++)
		{
			GameObject tile = row.transform.GetChild(i).gameObject;
			// clear every one black
			tile.GetComponent<TileScript>().tileType = TileType.White;
		}
		
		// random 1st blocker 
		int randomNo = Random.Range(0,4);	
		GameObject blackTile = row.transform.GetChild(randomNo).gameObject;
		blackTile.GetComponent<TileScript>().tileType = TileType.Black;
		
		// second blocker 
		int next = Random.Range(0,4);
		// ensure  not in one tile
		if(next == randomNo)
		{
			next ++;
			if(next>= 4)
			{
				next = 0;
			}
		}
		GameObject nextBlackTile = row.transform.GetChild(next).gameObject;
		nextBlackTile.GetComponent<TileScript>().tileType = TileType.Black;
		
		if(!isAddStartMark)
		{
			isAddStartMark = true;
			// Only the first black tile of the first row built gets the start Label.
			blackTile.transform.Find("Label").gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Turns every black tile in the row red and returns whether there was any.
	/// </summary>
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
		gameOverPanel.SetActive(true);
		PlayerPrefs.SetInt("IS_GAME_OVER",1);
		
		Invoke("screenshot",0.5f);
		
		UILabel scoreLabelUI = scoreLabel.GetComponent<UILabel>();
		// The score label always holds the plain integer written by addScore, or the starting value
		// given by the prefab.
		int score = int.Parse(scoreLabelUI.text);
		PlayerPrefs.SetInt("SCORE",score);
		
		GetComponent<AudioSource>().PlayOneShot(errorSound,PlayerPrefs.GetFloat("SOUND"));
		UILabel bestLabelUI = bestLabel.GetComponent<UILabel>();
		// The best label holds an integer written by Start or by addScore.
		int best = int.Parse(bestLabelUI.text);
        // The leaderboard gets the larger of this round's score and the best shown on the label.
        if (best > score)
        {
            score = best;
        }
		LeaderboardPlugin.reportScore(score);
    }
	
	public void retry()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void addScore()
	{
		UILabel scoreLabelUI = scoreLabel.GetComponent<UILabel>();
		// The label text is the score's only store: "7" parses, becomes 8 and is written back as
		// "8".
		int score = int.Parse(scoreLabelUI.text);
		score ++;
		scoreLabelUI.text = score+"";
		
		// The best score is saved as soon as it is beaten, so it is kept even if the round never
		// reaches gameOver.
		int best = PlayerPrefs.GetInt("DOUBLE_BEST_SCORE");
		if(best < score)
		{
			PlayerPrefs.SetInt("DOUBLE_BEST_SCORE",score);
			UILabel bestLabelUI = bestLabel.GetComponent<UILabel>();
			bestLabelUI.text = ""+score;
		}
	}
	
	void screenshot()
	{
		Application.CaptureScreenshot("Screenshot.png");
	}
}
