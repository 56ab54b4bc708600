// Stand-in for Unity's bridge to the Android device: each Java construction and call is recorded as a readable line in Engine.Log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		/// <summary>Answers that a test sets, keyed "class.member"; every other call answers default.</summary>
		public static readonly Dictionary<string, object> Answers = new Dictionary<string, object>();
		protected readonly string name;

		public AndroidJavaObject(string className, params object[] args) : this(className, "new " + className + "(" + Args(args) + ")") {
		}

		protected AndroidJavaObject(string name, string logLine) {
			this.name = name;
			if (logLine != null) Engine.Log.Add(logLine);
		}

		public void Call(string methodName, params object[] args) {
			Record(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args) {
			Record(methodName, args);
			return Answer<T>(methodName);
		}

		public void CallStatic(string methodName, params object[] args) {
			Record(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args) {
			Record(methodName, args);
			return Answer<T>(methodName);
		}

		/// <summary>A string static answers its own name, as a readable stand-in for the device's constant.</summary>
		public T GetStatic<T>(string fieldName) {
			Engine.Log.Add(name + "." + fieldName);
			if (typeof(T) == typeof(string) && !Answers.ContainsKey(name + "." + fieldName)) return (T)(object)fieldName;
			return Answer<T>(fieldName);
		}

		public void Dispose() {
		}

		public override string ToString() {
			return name;
		}

		void Record(string methodName, object[] args) {
			Engine.Log.Add(name + "." + methodName + "(" + Args(args) + ")");
		}

		T Answer<T>(string member) {
			string key = name + "." + member;
			if (Answers.TryGetValue(key, out object answer)) return (T)answer;
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(key, (string)null);
			return default(T);
		}

		static string Args(object[] args) {
			return string.Join(", ", args.Select(a => a is string s ? "\"" + s.Replace("\n", "\\n") + "\"" : "" + a));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className, "class " + className) {
		}
	}
}
