/*
 * Scrolls two ground pieces left at 1200 units per second until IS_GAME_OVER is set, moving each
 * one 2048 units past the other once it leaves and giving it a new random obstacle.
 */
using UnityEngine;

public class RowScript : MonoBehaviour {

	public GameObject ground1;

	public GameObject ground2;

	private int speed = 1200;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerPrefs.GetInt("IS_GAME_OVER") == 1) {
			return;
		}

		ground1.transform.localPosition -= new Vector3(Time.deltaTime*speed,0,0);
		ground2.transform.localPosition -= new Vector3(Time.deltaTime*speed,0,0);

		// The new position is taken from the other piece rather than by a fixed jump, which keeps
		// the two pieces exactly 2048 apart whatever the frame overshoot.
		if (ground1.transform.localPosition.x < -2048f) {
			ground1.transform.localPosition = ground2.transform.localPosition + new Vector3(2048,0,0);
			refreshBlock(ground1);
		}

		if (ground2.transform.localPosition.x < -2048f) {
			ground2.transform.localPosition = ground1.transform.localPosition + new Vector3(2048,0,0);
			refreshBlock(ground2);
		}
	}

	void refreshBlock(GameObject ground){
		GameObject block = ground.transform.Find("Block").gameObject;

		block.SetActive(true);
		
		float scaleX = Random.Range(1f,5f);
		float scaleY = Random.Range(3f,7f);

		block.transform.localScale = new Vector3(scaleX,scaleY,1);

		GameObject scoreTrigger = ground.transform.Find("ScoreTrigger").gameObject;

		scoreTrigger.SetActive(true);

		// Block and score trigger share one random x offset within ±700, so the trigger stays in
		// line with the block at y 324.
		float positionX = Random.Range(-700f,700f);
		print("positionX="+positionX);

		block.transform.localPosition = new Vector3(0,0,1);

		block.transform.localPosition += new Vector3(positionX,0,0);

		scoreTrigger.transform.localPosition = new Vector3(0,324,1);

		scoreTrigger.transform.localPosition += new Vector3(positionX,0,0);
	}
}
