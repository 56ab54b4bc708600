/*
 * Forwards a title, a message and one button label unchanged to the Java plugin's alert method,
 * creating the Java object on each call and disposing it when the call returns.
 */
using UnityEngine;

public class AlertPlugin : MonoBehaviour {	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/*----------------------------------------------------------------------------------------------------*/
	public static void alert(string title, string message, string positiveButton) {
		using (AndroidJavaObject plugin = new AndroidJavaObject("com.garlavio.alert.AlertPlugin")) {
			plugin.Call("alert", title, message, positiveButton);
		}
	}
	/*----------------------------------------------------------------------------------------------------*/
}
