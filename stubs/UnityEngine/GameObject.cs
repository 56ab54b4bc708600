// Stand-in for Unity's scene objects: GameObject, Transform and the component classes that scripts derive from.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>Clones a game object with its components and children, as a new root at position.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be cloned here, and the rotation is ignored, unlike Unity.
			GameObject clone = ((GameObject)original).Clone();
			clone.transform.localPosition = position;
			return clone;
		}
	}

	public class GameObject : Object {
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		public int layer;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			Engine.Roots.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			// Only the flag changes; Unity would also run OnEnable or OnDisable.
			activeSelf = value;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(Type type) {
			return components.FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>Calls the method on every MonoBehaviour of this object, as NGUI does with OnClick.</summary>
		public void SendMessage(string methodName) {
			// A component without the method is skipped silently, where Unity's default logs an
			// error when nothing receives the message.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
				Engine.Call(b, methodName);
			}
		}

		public static GameObject Find(string name) {
			return Engine.Active().FirstOrDefault(go => go.name == name);
		}

		internal GameObject Clone() {
			GameObject clone = new GameObject(name);
			clone.layer = layer;
			clone.activeSelf = activeSelf;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localScale = transform.localScale;
			foreach (Component c in components) c.CopyTo(clone);
			for (int i = 0; i < transform.childCount; i++) {
				transform.GetChild(i).gameObject.Clone().transform.parent = clone.transform;
			}
			return clone;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		internal virtual Component CopyTo(GameObject go) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = go;
			go.components.Add(c);
			return c;
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		/// <summary>Moves the object under another; its local position is kept.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				else Engine.Roots.Remove(gameObject);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				else Engine.Roots.Add(gameObject);
			}
		}

		/// <summary>The local position carried up the chain: each parent scales it by its localScale and adds its own position.</summary>
		public Vector3 position {
			get {
				Vector3 p = localPosition;
				for (Transform t = parentTransform; t != null; t = t.parentTransform) {
					p = new Vector3(p.x * t.localScale.x, p.y * t.localScale.y, p.z * t.localScale.z) + t.localPosition;
				}
				return p;
			}
		}

		/// <summary>
		/// Always identity here, unlike Unity, so position takes scale but never rotation.
		/// </summary>
		public Quaternion rotation { get { return Quaternion.identity; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		/// <summary>A child by name or a/b path, active or not; null when there is none.</summary>
		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string name) {
			return Find(name);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke(string methodName, float time) {
			Engine.Invokes.Add((this, methodName, Time.time + time));
		}

		public static void print(object message) {
			Debug.Log(message);
		}

		internal override Component CopyTo(GameObject go) {
			MonoBehaviour c = (MonoBehaviour)base.CopyTo(go);
			c.started = false;
			return c;
		}
	}
}
