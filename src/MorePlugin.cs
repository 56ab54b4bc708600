using UnityEngine;
using System.Runtime.InteropServices;

public class MorePlugin : MonoBehaviour {	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/*----------------------------------------------------------------------------------------------------*/
	[DllImport("__Internal")]private static extern void _more();
	/// <summary>
	/// Opens the more-apps page through the Android helper; there is no editor guard, so calling it
	/// in the editor fails.
	/// </summary>
	public static void more() {
		AndroidJavaObject plugin = new AndroidJavaObject("com.garlavio.more.MorePlugin");
		plugin.Call("more");
	}
}
