// Stand-in for the Unity engine's runtime services: Time (simulated), Input (keys the host
// presses), PlayerPrefs (kept in a file of the data folder), Application, Debug, Screen,
// Resources (text assets of the game's Resources folder, blank placeholders for the rest) and
// the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Stubs;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// This is simulated time, advanced only by Step, unlike Unity, where it is real time since
		/// startup.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;

		internal static void Step(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}

		internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = 0; frameCount = 0; timeScale = 1f; }
	}

	public enum KeyCode { None, Escape, Return, Space }

	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }

		/// <summary>The host, between frames: the key went down; GetKeyDown answers true during the next frame.</summary>
		public static void PressKey(KeyCode key) { pressed.Add(key); }

		internal static void EndFrame() { pressed.Clear(); }
		internal static void Reset() { pressed.Clear(); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string path;

		static Dictionary<string, string> Values
		{
			get
			{
				string p = Path.Combine(Application.persistentDataPath, "playerprefs.txt");
				if (values != null && p == path) return values;
				path = p;
				values = new Dictionary<string, string>();
				if (File.Exists(p))
					foreach (string line in File.ReadAllLines(p))
					{
						int i = line.IndexOf('\t');
						if (i > 0) values[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
					}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length) { i++; sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Every change is written to the file at once, whereas Unity may hold changes until Save
		/// or quit.
		/// </summary>
		static void Set(string key, string v) { Values[key] = v; Save(); }

		public static void SetInt(string key, int value) { Set(key, "i" + value); }
		public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s" + value); }

		public static int GetInt(string key, int def = 0)
		{
			string v; int r;
			return Values.TryGetValue(key, out v) && v[0] == 'i' && int.TryParse(v.Substring(1), out r) ? r : def;
		}

		public static float GetFloat(string key, float def = 0f)
		{
			string v; float r;
			return Values.TryGetValue(key, out v) && v[0] == 'f' && float.TryParse(v.Substring(1), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out r) ? r : def;
		}

		public static string GetString(string key, string def = "")
		{
			string v;
			return Values.TryGetValue(key, out v) && v[0] == 's' ? v.Substring(1) : def;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllLines(path, Values.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));
		}

		internal static void Reset() { values = null; path = null; }
	}

	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }

	public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer }

	public static class Application
	{
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(Settings.DataDir); return Settings.DataDir; }
		}

		public static SystemLanguage systemLanguage
		{
			get { SystemLanguage l; return Enum.TryParse(Settings.Language, true, out l) ? l : SystemLanguage.Unknown; }
		}

		/// <summary>
		/// Fixed at Android, whatever the host runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }

		public static void Quit() { Engine.QuitRequested = true; }

		/// <summary>
		/// Only logs the address and opens nothing, unlike Unity.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Debug
	{
		/// <summary>Set GAME_LOG=1 to see the game's log on standard error.</summary>
		static readonly bool echo = Environment.GetEnvironmentVariable("GAME_LOG") == "1";

		public static void Log(object message) { if (echo) Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { if (echo) Console.Error.WriteLine("warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }

		public static void LogException(Exception e)
		{
			Engine.Errors.Add(e);
			Console.Error.WriteLine("exception: " + e);
		}

		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	/// <summary>Editor drawing: nothing is drawn.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1280 by 720 here.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public TextAsset() { text = ""; }
		public TextAsset(string text) { this.text = text; }
	}

	public class Texture : Object { public int width, height; }

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object { public Texture mainTexture; public Color color = Color.white; }

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		public Material material { get { return shared ?? (shared = new Material { name = name, mainTexture = new Texture2D { name = name } }); } set { shared = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public float Evaluate(float t)
		{
			// An empty curve returns t here, unlike Unity, which gives 0.
			if (keys == null || keys.Length == 0) return t;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	public class GUIStyle { }

	/// <summary>Immediate-mode drawing (OnGUI, which the stand-in never calls): nothing is drawn.</summary>
	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) { }
	}

	public static class LayerMask
	{
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "GUI" };

		public static int NameToLayer(string layerName) { return Array.IndexOf(layers, layerName); }
	}

	public static class Resources
	{
		static readonly string[] extensions = { ".txt", ".csv", ".sql", ".json", ".bytes", ".xml" };

		/// <summary>The game's Resources folder: beside the program.</summary>
		public static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			Object o;
			if (Engine.Assets.TryGetValue(path, out o)) return o;
			foreach (string ext in extensions)
			{
				string f = Path.Combine(Folder, path + ext);
				if (File.Exists(f) && (type == typeof(Object) || type == typeof(TextAsset)))
					return new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) };
			}
			// A path with no asset gives a blank placeholder GameObject for GameObject or plain
			// Object, and a new blank instance for other types, unlike Unity, where Resources.Load
			// returns null.
			string n = Path.GetFileName(path);
			if (type == typeof(GameObject) || type == typeof(Object)) return Engine.Prefab(new GameObject(n));
			if (type == typeof(Texture)) type = typeof(Texture2D);
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			o = (Object)Activator.CreateInstance(type, true);
			o.name = n;
			return o;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string t) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
}
