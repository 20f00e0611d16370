// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour): objects, components, activation and the messages that Unity sends
// by name. The frame loop that drives them is Stubs.Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		internal int instanceId = nextId++;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return instanceId; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : (other == null && destroyed); }

		public override int GetHashCode() { return instanceId; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }

		/// <summary>
		/// The allowDestroyingAssets argument is ignored in this stub, unlike Unity, which refuses
		/// to destroy an asset unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// For an object below the root, this stub keeps its whole root hierarchy, unlike
			// Unity, which only warns that DontDestroyOnLoad works for root GameObjects.
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static Object Instantiate(Object original) { return Engine.Clone(original, null); }

		public static Object Instantiate(Object original, Transform parent) { return Engine.Clone(original, parent); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Engine.Clone(original, null);
			Transform t = o is GameObject g ? g.transform : (o as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }

		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			var res = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) res.Add(go);
				foreach (Component c in go.components.ToArray()) if (type.IsInstanceOfType(c)) res.Add(c);
			}
			return res.ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool keep;
		internal bool asset;
		internal int scene;
		readonly Transform tr;
		string tagName = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			Engine.Register(this);
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag and compared as it stands in this stub, both here and in
		/// CompareTag, unlike Unity, which reports an error for a tag that is not defined.
		/// </summary>
		public string tag { get { return tagName; } set { tagName = value; } }
		public int layer { get; set; }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !asset && !destroyed && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
		}

		public bool CompareTag(string t) { return tagName == t; }

		public void SetActive(bool value)
		{
			if (active == value) return;
			HashSet<GameObject> before = Engine.ActiveSet(this);
			active = value;
			Engine.ActivationChanged(this, before);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return tr;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var res = new List<T>();
			Collect(this, includeInactive, res);
			return res.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> res)
		{
			if (!includeInactive && !go.activeInHierarchy && !go.asset) return;
			if (!includeInactive && go.asset && !go.active) return;
			res.AddRange(go.components.OfType<T>());
			foreach (Transform c in go.tr.children.ToArray()) Collect(c.gameObject, includeInactive, res);
		}

		/// <summary>
		/// Inactive parents are searched too in this stub, unlike Unity, where this overload
		/// returns only components on active GameObjects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = tr; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) received |= Engine.Send(c, methodName, value, true);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored, so no error is logged when nothing receives the
			// message, unlike Unity with RequireReceiver.
			foreach (MonoBehaviour m in GetComponentsInChildren<MonoBehaviour>()) Engine.Send(m, methodName, value, true);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in Engine.SceneObjects().Where(g => g.tr.parent == null && g.activeInHierarchy))
				{
					if (root.name != parts[0]) continue;
					Transform t = root.tr.Find(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.SceneObjects().Where(g => g.tagName == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public override string name { get { return go == null ? "" : go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public bool CompareTag(string t) { return go.CompareTag(t); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, object value = null) { go.BroadcastMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started;
		internal bool EnabledField { set { isEnabled = value; } }

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (go != null && go.activeInHierarchy && awoken) Engine.Send(this, value ? "OnEnable" : "OnDisable", null, false);
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = Engine.Call(this, methodName, value);
			return r is IEnumerator e ? Engine.StartCoroutine(this, e, methodName) : null;
		}

		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.method == methodName); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.root == routine); }
		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal float waitUntil;
		internal Coroutine waitFor;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
