// Stand-in for the Unity engine's player loop: the simulated clock (frames of 1/30 s), the
// messages sent by name, coroutines, invokes, destruction at the end of the frame, Instantiate,
// and scene loading through the builders that the host registers (with Unity's handling of
// serialized fields and blank placeholders for the scene content that is not written).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Stubs
{
	public static class Engine
	{
		/// <summary>
		/// Every frame moves the clock forward by exactly this step. Unity's frame time follows the
		/// real frame rate and changes from frame to frame.
		/// </summary>
		public const float FrameTime = 1f / 30f;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<Component, int> built = new Dictionary<Component, int>();
		static bool building, cloning;
		static int pendingScene = -1;

		/// <summary>The build index of the scene loaded last.</summary>
		public static int ActiveScene { get; private set; } = -1;
		/// <summary>Names of the clips played since the host last cleared it.</summary>
		public static readonly List<string> Played = new List<string>();
		/// <summary>Exceptions thrown by the game's messages, coroutines and invokes.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;
		/// <summary>Assets that Resources.Load answers beside the text files of the Resources folder.</summary>
		public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
		/// <summary>Builds the scene of that build index, as the scene file would.</summary>
		public static void RegisterScene(int index, Action builder) { builders[index] = builder; }
		static readonly HashSet<(Component, string)> leftEmpty = new HashSet<(Component, string)>();
		/// <summary>A builder: those serialized fields stay empty (null), as the scene leaves them, with no placeholder.</summary>
		public static void LeaveEmpty(Component c, params string[] fields) { foreach (string f in fields) leftEmpty.Add((c, f)); }

		/// <summary>Forgets every object, timer and setting read so far (a new run).</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
			}
			objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); built.Clear();
			Assets.Clear(); Played.Clear(); Errors.Clear();
			building = cloning = QuitRequested = false;
			pendingScene = -1; ActiveScene = -1;
			Time.Reset(); Input.Reset(); PlayerPrefs.Reset(); UnityEngine.Random.Reset(); UnityEngine.SceneManagement.SceneManager.Reset();
			Physics.Reset();
		}

		/// <summary>Loads a scene now (the host's first load); the game's own loads wait for the frame's end.</summary>
		public static void LoadScene(int index) { DoLoadScene(index); }

		internal static void RequestScene(int index) { pendingScene = index; }

		/// <summary>Runs frames for that many seconds of simulated time.</summary>
		public static void Advance(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4));
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		/// <summary>One frame: physics, Start, Update, invokes, coroutines, LateUpdate, destruction, a scene load.</summary>
		public static void Frame()
		{
			Time.Step(FrameTime);
			Physics.Step();
			foreach (Behaviour b in LiveBehaviours())
				if (!b.started && b.isActiveAndEnabled) { b.started = true; Send(b, "Start", null, false); }
			foreach (Behaviour b in LiveBehaviours())
				if (b.started && b.isActiveAndEnabled && b is MonoBehaviour) Send(b, "Update", null, false);
			RunInvokes();
			RunCoroutines();
			foreach (Behaviour b in LiveBehaviours())
				if (b.started && b.isActiveAndEnabled && b is MonoBehaviour) Send(b, "LateUpdate", null, false);
			Input.EndFrame();
			foreach (var d in destroyQueue.ToArray())
				if (d.Value <= Time.time) { destroyQueue.Remove(d); if (d.Key) DestroyNow(d.Key); }
			if (pendingScene >= 0) { int n = pendingScene; pendingScene = -1; DoLoadScene(n); }
		}

		/// <summary>Sends a message to every live MonoBehaviour (OnApplicationPause, OnApplicationQuit).</summary>
		public static void Broadcast(string message, object value)
		{
			foreach (Behaviour b in LiveBehaviours()) if (b is MonoBehaviour) Send(b, message, value, false);
		}

		/// <summary>The scene's objects (not prefabs) in hierarchy order.</summary>
		public static IEnumerable<GameObject> SceneObjects()
		{
			var res = new List<GameObject>();
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.asset && !go.destroyed) AddTree(go, res);
			return res;
		}

		static void AddTree(GameObject go, List<GameObject> res)
		{
			res.Add(go);
			foreach (Transform c in go.transform.children) AddTree(c.gameObject, res);
		}

		static List<Behaviour> LiveBehaviours()
		{
			var res = new List<Behaviour>();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy) res.AddRange(go.components.OfType<Behaviour>());
			return res;
		}

		/// <summary>Marks a built object and its children as a prefab: out of the scene, cloned by Instantiate.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.transform.parent = null;
			SetAsset(go);
			return go;
		}

		static void SetAsset(GameObject go)
		{
			go.asset = true;
			foreach (Transform c in go.transform.children) SetAsset(c.gameObject);
		}

		internal static void Register(GameObject go)
		{
			go.scene = ActiveScene;
			objects.Add(go);
		}

		internal static void ComponentAdded(Component c)
		{
			if (cloning) return;
			if (building) { if (!built.ContainsKey(c)) built[c] = 0; return; }
			if (!(c is Behaviour b) || !c.gameObject.activeInHierarchy) return;
			Wake(b);
		}

		static void Wake(Behaviour b)
		{
			if (!b.awoken) { b.awoken = true; Send(b, "Awake", null, false); }
			if (b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Send(b, "OnEnable", null, false);
		}

		internal static HashSet<GameObject> ActiveSet(GameObject go)
		{
			var res = new HashSet<GameObject>();
			foreach (GameObject g in Tree(go)) if (g.activeInHierarchy) res.Add(g);
			return res;
		}

		static List<GameObject> Tree(GameObject go)
		{
			var res = new List<GameObject>();
			AddTree(go, res);
			return res;
		}

		internal static void ActivationChanged(GameObject go, HashSet<GameObject> before)
		{
			if (building || cloning) return;
			foreach (GameObject g in Tree(go))
			{
				bool now = g.activeInHierarchy;
				if (now == before.Contains(g)) continue;
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
				{
					if (now) { Wake(b); continue; }
					if (b.awoken && b.enabled) Send(b, "OnDisable", null, false);
					if (b is MonoBehaviour m) StopCoroutines(m, c => true);
				}
			}
		}

		// ---- messages -------------------------------------------------------------------------

		static MethodInfo Find(Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				m = t.GetMethods(All).FirstOrDefault(x => x.Name == name && (args < 0 ? x.GetParameters().Length <= 1 : x.GetParameters().Length == args));
				if (m != null) break;
			}
			methods[key] = m;
			return m;
		}

		/// <summary>Calls the method of that name on the component, whatever its access; false when it has none.</summary>
		internal static bool Send(Component c, string name, object value, bool anyArgs)
		{
			if (c == null) return false;
			MethodInfo m = Find(c.GetType(), name, value != null ? -1 : anyArgs ? -1 : 0);
			if (m == null && value != null) m = Find(c.GetType(), name, 0);
			if (m == null && !anyArgs) m = Find(c.GetType(), name, 1);
			if (m == null) return false;
			Invoke(c, m, value);
			return true;
		}

		/// <summary>The host: a message as a user's touch sends it (OnClick, OnPress).</summary>
		public static bool SendTo(Component c, string message, object value) { return Send(c, message, value, true); }

		internal static object Call(Component c, string name, object value)
		{
			MethodInfo m = Find(c.GetType(), name, -1);
			if (m == null) { Debug.LogError("No method " + name + " on " + c.GetType().Name); return null; }
			return Invoke(c, m, value);
		}

		static object Invoke(Component c, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			object r;
			try { r = m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
			if (r is IEnumerator routine && c is MonoBehaviour mb && m.Name != "StartCoroutine" && m.ReturnType == typeof(IEnumerator) && IsMessage(m.Name))
				return StartCoroutine(mb, routine, m.Name);
			return r;
		}

		static bool IsMessage(string n)
		{
			return n == "Start" || n == "Awake" || n.StartsWith("OnTrigger") || n == "OnLevelWasLoaded" || n == "OnApplicationPause";
		}

		// ---- coroutines and invokes -------------------------------------------------------------

		sealed class Invocation { public MonoBehaviour owner; public string method; public float time, repeat; }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (!owner || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because " + (owner ? owner.name : "the object") + " is inactive");
				return null;
			}
			var c = new Coroutine { owner = owner, root = routine, method = method };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				if (c.stack.Count == 0 || !c.owner) { c.done = true; break; }
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.done = true; break; }
				if (!more) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is WaitForSeconds w) { c.waitUntil = Time.time + w.seconds; return; }
				if (y is Coroutine other) { c.waitFor = other; return; }
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				// A yielded value of any other type, null included, only makes the coroutine wait
				// until the next frame's coroutine pass. Unity resumes a WaitForEndOfFrame at the
				// end of the current frame instead.
				return;
			}
			coroutines.Remove(c);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (!c.owner) { c.done = true; coroutines.Remove(c); continue; }
				if (c.waitFor != null && !c.waitFor.done) continue;
				if (Time.time + 1e-5f < c.waitUntil) continue;
				c.waitFor = null;
				Step(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == (object)owner && which(c)) { c.done = true; coroutines.Remove(c); }
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Any(i => i.owner == (object)owner && i.method == method);
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.OrderBy(x => x.time).ToArray())
			{
				if (!invokes.Contains(i) || Time.time + 1e-5f < i.time) continue;
				if (!i.owner) { invokes.Remove(i); continue; }
				if (i.repeat > 0) i.time += i.repeat; else invokes.Remove(i);
				Call(i.owner, i.method, null);
			}
		}

		// ---- destruction --------------------------------------------------------------------------

		internal static void QueueDestroy(Object obj, float t) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			// A Transform passed here falls to the last branch: it is only flagged destroyed and
			// stays on its object. Unity refuses to destroy a Transform and logs an error.
			if (obj is GameObject go)
			{
				List<GameObject> tree = Tree(go);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray()) EndComponent(c);
				foreach (GameObject g in tree) { g.destroyed = true; objects.Remove(g); }
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.transform.parentTransform = null;
			}
			else if (obj is Component c && !(obj is Transform))
			{
				EndComponent(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void EndComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour b && b.awoken)
			{
				if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnDisable", null, false);
				Send(b, "OnDestroy", null, false);
			}
			if (c is MonoBehaviour m) { StopCoroutines(m, x => true); CancelInvoke(m, null); }
			c.destroyed = true;
		}

		// ---- scenes -------------------------------------------------------------------------------

		static void DoLoadScene(int index)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.asset && go.transform.parent == null && !go.keep) DestroyNow(go);
			destroyQueue.RemoveAll(d => !d.Key);
			ActiveScene = index;
			building = true;
			built.Clear();
			try
			{
				Action builder;
				if (builders.TryGetValue(index, out builder)) builder();
				else new GameObject("Scene " + index + ": no builder");
				for (int i = 0; i < built.Count; i++)
				{
					Component c = built.Keys.ElementAt(i);
					Deserialize(c, built[c]);
				}
			}
			finally { building = false; }
			foreach (Component c in built.Keys.ToArray())
				if (c is Behaviour b && !c.destroyed && c.gameObject.activeInHierarchy && !b.awoken) Wake(b);
			built.Clear();
			leftEmpty.Clear();
			UnityEngine.SceneManagement.SceneManager.RaiseLoaded(index);
			foreach (Behaviour b in LiveBehaviours())
				if (b is MonoBehaviour) Send(b, "OnLevelWasLoaded", index, false);
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || f.IsLiteral) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		static IEnumerable<FieldInfo> Fields(Type type, bool serializedOnly)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(All))
					if (!f.IsStatic && !f.IsLiteral && (!serializedOnly || Serialized(f))) yield return f;
		}

		static bool IsStub(Type t) { return t.Assembly == typeof(Engine).Assembly; }

		/// <summary>What Unity's loading gives a serialized field that the scene leaves empty.</summary>
		static void Deserialize(Component c, int depth)
		{
			// Unassigned strings, arrays and lists become empty, as Unity's loader makes them. An
			// unassigned reference to a Unity object also gets a blank placeholder, created under
			// this component's object, where a Unity scene leaves it null. This skips fields
			// declared by stub types, fields named to LeaveEmpty, and placeholders already three
			// levels deep.
			foreach (FieldInfo f in Fields(c.GetType(), true))
			{
				Type ft = f.FieldType;
				object v = f.GetValue(c);
				if (ft == typeof(string) && v == null) f.SetValue(c, "");
				else if (ft.IsArray && v == null) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && v == null) f.SetValue(c, Activator.CreateInstance(ft));
				else if (typeof(Object).IsAssignableFrom(ft) && (v as Object) == null && depth < 3 && !IsStub(f.DeclaringType) && !leftEmpty.Contains((c, f.Name)))
					f.SetValue(c, Placeholder(ft, f.Name, c.transform, depth + 1));
			}
		}

		static Object Placeholder(Type t, string name, Transform owner, int depth)
		{
			if (t.IsAbstract || t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour) || t == typeof(Behaviour)) return null;
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				var go = new GameObject(name);
				go.transform.SetParent(owner, false);
				if (t == typeof(GameObject)) return go;
				if (t == typeof(Transform)) return go.transform;
				Component c = go.AddComponent(t);
				built[c] = depth;
				return c;
			}
			var o = (Object)Activator.CreateInstance(t, true);
			o.name = name;
			return o;
		}

		// ---- Instantiate --------------------------------------------------------------------------

		internal static Object Clone(Object original, Transform parent)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				// An object that is neither a GameObject nor a component is copied with
				// MemberwiseClone. Its reference fields stay shared with the original and it keeps
				// the original's name. Unity copies the serialized data and adds "(Clone)" to the
				// name.
				return (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
			}
			var map = new Dictionary<Object, Object>();
			bool was = cloning;
			cloning = true;
			GameObject root;
			try
			{
				root = CopyTree(src, map);
				root.name = src.name + "(Clone)";
				foreach (var pair in map.ToArray())
					if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
				if (parent != null) root.transform.SetParent(parent, false);
			}
			finally { cloning = was; }
			if (!cloning && !building)
				foreach (GameObject g in Tree(root))
					if (g.activeInHierarchy) foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray()) Wake(b);
			if (building) foreach (GameObject g in Tree(root)) foreach (Component c in g.components) if (!built.ContainsKey(c)) built[c] = 3;
			return original is GameObject ? root : map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var dst = new GameObject(src.name);
			dst.active = src.active;
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localScale = src.transform.localScale;
			dst.transform.localRotation = src.transform.localRotation;
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = dst.AddComponent(c.GetType());
				if (c is Behaviour b) ((Behaviour)n).EnabledField = b.enabled;
				map[c] = n;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject d = CopyTree(child.gameObject, map);
				d.transform.parentTransform = dst.transform;
				dst.transform.children.Add(d.transform);
			}
			return dst;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(src.GetType(), !IsStub(src.GetType())))
				if (IsStub(f.DeclaringType) || Serialized(f)) f.SetValue(dst, MapValue(f.GetValue(src), map));
		}

		static object MapValue(object v, Dictionary<Object, Object> map, int depth = 0)
		{
			if (v == null) return null;
			if (v is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			if (v is Array a)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(MapValue(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) n.Add(MapValue(x, map, depth + 1));
				return n;
			}
			// Nested objects of a serializable class are copied only four levels deep, counting
			// arrays and lists. Deeper ones stay shared with the original. Unity's serializer
			// copies down to its own depth limit of ten.
			if (depth < 4 && t.IsSerializable && t.IsClass && t != typeof(string) && !(v is Delegate))
			{
				object n = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
				for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
					foreach (FieldInfo f in b.GetFields(All)) if (!f.IsStatic) f.SetValue(n, MapValue(f.GetValue(v), map, depth + 1));
				return n;
			}
			return v;
		}
	}
}
