// Stand-in for the Unity engine's player loop: the scene's roots, the frames, the levels and the log that the host reads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public static class Engine {
		public static readonly List<GameObject> Roots = new List<GameObject>();
		public static readonly List<string> Log = new List<string>();
		public static readonly Dictionary<int, Action> Levels = new Dictionary<int, Action>();
		internal static readonly List<(MonoBehaviour target, string method, float time)> Invokes = new List<(MonoBehaviour, string, float)>();
		internal static int? pendingLevel;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Every object that is active in the hierarchy, parents before children.</summary>
		public static IEnumerable<GameObject> Active() {
			var stack = new Stack<GameObject>(Roots.AsEnumerable().Reverse());
			while (stack.Count > 0) {
				GameObject go = stack.Pop();
				if (!go.activeSelf) continue;
				yield return go;
				for (int i = go.transform.childCount - 1; i >= 0; i--) stack.Push(go.transform.GetChild(i).gameObject);
			}
		}

		/// <summary>Runs one frame of dt seconds; true when a behaviour started or a level loaded.</summary>
		public static bool Frame(float dt) {
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> all = Active().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
			List<MonoBehaviour> starting = all.Where(b => !b.started).ToList();
			foreach (MonoBehaviour b in starting) {
				if (!b.gameObject.activeInHierarchy) continue;
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in all) {
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
			}
			while (true) {
				var due = Invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).FirstOrDefault();
				if (due.target == null) break;
				Invokes.Remove(due);
				Call(due.target, due.method);
			}
			Input.touches = new Touch[0];
			bool loading = pendingLevel != null;
			if (loading) LoadLevel(pendingLevel.Value);
			return starting.Count > 0 || loading;
		}

		public static void LoadLevel(int level) {
			pendingLevel = null;
			Roots.Clear();
			Invokes.Clear();
			Application.loadedLevel = level;
			Levels[level]();
		}

		/// <summary>Calls a message method (public or not, declared anywhere up the class chain) when the behaviour has one.</summary>
		public static bool Call(MonoBehaviour target, string method) {
			var key = (target.GetType(), method);
			if (!methods.TryGetValue(key, out MethodInfo m)) {
				for (Type t = target.GetType(); m == null && t != null; t = t.BaseType) {
					m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[key] = m;
			}
			if (m == null) return false;
			try {
				m.Invoke(target, null);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		/// <summary>A fresh engine: no scene, no levels, no prefs, no log, default screen, language and platform.</summary>
		public static void Reset() {
			Roots.Clear();
			Log.Clear();
			Levels.Clear();
			Invokes.Clear();
			pendingLevel = null;
			Time.time = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.touches = new Touch[0];
			Screen.width = 1080;
			Screen.height = 1920;
			Application.systemLanguage = SystemLanguage.English;
			Application.platform = RuntimePlatform.Android;
			PlayerPrefs.DeleteAll();
			AndroidJavaObject.Answers.Clear();
			GooglePlayGames.PlayGamesPlatform.Reset();
		}
	}
}
