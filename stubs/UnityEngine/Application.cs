// Stand-in for Unity's Application, PlayerPrefs, Camera and audio: in-memory prefs, a level loader, a log of opened addresses, blank screenshots and sounds that are only recorded.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int loadedLevel;

		public static string persistentDataPath { get { return Path.Combine(Path.GetTempPath(), "GameOfTile"); } }

		/// <summary>The level is built again at the end of the frame.</summary>
		public static void LoadLevel(int index) {
			Engine.pendingLevel = index;
		}

		public static void OpenURL(string url) {
			Engine.Log.Add("OpenURL " + url);
		}

		/// <summary>Writes a blank placeholder file under persistentDataPath.</summary>
		public static void CaptureScreenshot(string filename) {
			Directory.CreateDirectory(persistentDataPath);
			string path = Path.Combine(persistentDataPath, filename);
			File.WriteAllBytes(path, new byte[0]);
			Engine.Log.Add("CaptureScreenshot " + path);
		}
	}

	/// <summary>Kept in memory for the process.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return prefs.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	/// <summary>An orthographic camera of size 1 at the origin.</summary>
	public class Camera : Behaviour {
		public int cullingMask = -1;

		public static Camera[] allCameras {
			get { return Engine.Active().SelectMany(go => go.components.OfType<Camera>()).ToArray(); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3((position.x / Screen.width * 2 - 1) * aspect, position.y / Screen.height * 2 - 1, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(ScreenToWorldPoint(position), Vector3.forward);
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	/// <summary>Plays nothing: one-shots are recorded, and Play, Stop and Pause are logged.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;
		public AudioClip lastOneShot;
		public float lastOneShotVolume;

		public void PlayOneShot(AudioClip clip, float volumeScale) {
			lastOneShot = clip;
			lastOneShotVolume = volumeScale;
		}

		public void Play() {
			isPlaying = true;
			Engine.Log.Add("Play " + clip?.name + " volume " + volume);
		}

		public void Stop() {
			isPlaying = false;
			Engine.Log.Add("Stop " + clip?.name);
		}

		public void Pause() {
			isPlaying = false;
			Engine.Log.Add("Pause " + clip?.name);
		}
	}
}
