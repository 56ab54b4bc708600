using UnityEngine;

public enum TileType {White, Black, Green, Red};

/// <summary>
/// One tap target whose colour follows its TileType and whose position follows its column.
/// </summary>
public class TileScript : MonoBehaviour {
	public TileType mTileType;
	public Vector2 mTileLocation;
	public AudioClip clickSound;
	public AudioClip errorSound;
	public bool mIsFrozen;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public TileType tileType {
		get { 
			return mTileType; 
		}
		// The setter recolours the UITexture, so always assign through the property rather than
		// mTileType.
		set {
			mTileType = value;
			UITexture tileTexture = GetComponent<UITexture>();
			if (mTileType == TileType.White) {
				tileTexture.color = Color.white;
			} else if (mTileType == TileType.Black) {
				tileTexture.color = Color.black;
			} else if (mTileType == TileType.Green) {
				tileTexture.color = Color.green;
			} else if (mTileType == TileType.Red) {
				tileTexture.color = Color.red;
			}
		}
	}
	
	public bool isFrozen {
		get { 
			return mIsFrozen;
		}
		// Shows or hides the child named Frozen; that child must exist or Find returns null and
		// this throws.
		set {
			mIsFrozen = value;
			GameObject frozenObj = transform.Find("Frozen").gameObject;
			if (mIsFrozen) {
				frozenObj.SetActive(true);
			} else {
				frozenObj.SetActive(false);
			}
		}
	}
	
	public Vector2 tileLocation {
		get { 
			return mTileLocation; 
		}
		set {
			mTileLocation = value;
			this.gameObject.transform.localPosition = getTilePosition(mTileLocation);
		}
	}
	
	/// <summary>
	/// Only x is set; y is left at 0 because the parent row carries the vertical position.
	/// </summary>
	public Vector3 getTilePosition(Vector2 tileLocation) {
		float aspect = (float)Screen.height / Screen.width;
		float height = 2048;
		float width = height / aspect;
		
		float tileHeight = height / 4 ;
		float tileWidth = width / 4;
		
		// Columns 0..3 are centred on 1.5, spaced by tileWidth, the aspect-scaled width / 4,
		// matching the tile width set in ZenGameScript.
		float x = (tileLocation.x - 1.5f) * tileWidth;
		float y = 0;
		
		// Fire mode uses six columns centred on 2.5 with spacing width / 6.
		if (PlayerPrefs.GetString("GAME_MODE") == "Fire") {
			tileHeight = height / 6;
			tileWidth = width / 6;
			x = (tileLocation.x - 2.5f) * tileWidth;
		}
		
		return new Vector3(x, y ,0);
	}
}
