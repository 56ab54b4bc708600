using UnityEngine;

public class ScaleScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Scales the object relative to a 3:4 width:height layout. A 9:16 screen has ratio 1.778,
		// so the scale is 0.75.
		float referenceRatio = 4f/3f;

		float ratio = (float)Screen.height/Screen.width;

		float scale = referenceRatio/ratio;

		transform.localScale = new Vector3(scale*transform.localScale.x,
		                                   scale*transform.localScale.y,
		                                   transform.localScale.z);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
