using UnityEngine;
using System.Runtime.InteropServices;

public class AdvicePlugin : MonoBehaviour {	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/*----------------------------------------------------------------------------------------------------*/
	[DllImport("__Internal")]
	private static extern void _advice(string email, string subject, string body);
	
	/// <summary>
	/// Opens the feedback mail through the Android helper; the subject and body follow the device
	/// language at the moment of the call.
	/// </summary>
	public static void advice() {
		Debug.Log("Advice Call");
		
		string email = "feedback@mail.example";
		
		string subject = LocalizationPlugin.getLocalString("Advice");
		// The body embeds the localized app name, so a new language needs entries in both
		// getAppName and getAdviceString.
		string body = LocalizationPlugin.getAdviceString();
		
		// A fresh Java object is made on every call and is disposed right after it.
		using (AndroidJavaObject plugin = new AndroidJavaObject("com.garlavio.advice.AdvicePlugin")) {
			plugin.Call("advice", email, subject, body);
		}
	}
	/*----------------------------------------------------------------------------------------------------*/
}
