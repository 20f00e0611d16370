// The host's session: the scene builders, the player's commands and the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Stubs;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Apart from Ended, all run state lives in the static Engine, which Start resets; commands
	/// reach scene objects through Engine and GameObject.Find.
	/// </summary>
	public class Session
	{
		public bool Ended { get; private set; }

		/// <summary>A new run: forgets the last one, registers the scenes and loads scene 0.</summary>
		public string Start()
		{
			Engine.Reset();
			Scenes.Register();
			Engine.LoadScene(0);
			// The loaded scene gets at least one frame before the first screen is drawn, so that
			// screen shows what the scene set up.
			Frame();
			return Screen();
		}

		/// <summary>Runs one command (see README) and answers with the screen.</summary>
		public string Run(string line)
		{
			// Null separators split on any whitespace, and RemoveEmptyEntries drops the gaps, so
			// "click   A" gives ["click", "A"]; a blank line returns "" and runs no frame.
			string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return "";
			string error = null;
			try
			{
				switch (w[0])
				{
					// Words after the target become one argument: "click T.M 3" looks for a
					// one-parameter method M and passes "3". Without them, arg is null and a
					// parameterless method is sought.
					case "click": error = Send(Arg(w, 1), "OnClick", null, w.Length > 2 ? string.Join(" ", w.Skip(2)) : null); break;
					case "press": error = Send(Arg(w, 1), "OnPress", true); break;
					case "release": error = Send(Arg(w, 1), "OnPress", false); break;
					case "drag": error = Drag(Arg(w, 1), Arg(w, 2)); break;
					case "select": error = Select(Arg(w, 1), string.Join(" ", w.Skip(2))); break;
					case "type": error = Write(Arg(w, 1), string.Join(" ", w.Skip(2))); break;
					case "key":
						// Only escape is accepted, in any letter case.
						if (Arg(w, 1).ToLowerInvariant() != "escape") { error = "unknown key " + Arg(w, 1); break; }
						Input.PressKey(KeyCode.Escape);
						break;
					case "wait":
						// Invariant culture makes "0.5" parse the same on every locale; a bad
						// number throws and is reported through the catch below.
						Engine.Advance(float.Parse(Arg(w, 1), System.Globalization.CultureInfo.InvariantCulture));
						break;
					case "pause": Engine.Broadcast("OnApplicationPause", true); break;
					case "resume": Engine.Broadcast("OnApplicationPause", false); break;
					case "show": break;
					case "quit": Quit(); return "quit";
					default: error = "unknown command " + w[0]; break;
				}
			}
			catch (Exception e) { error = e.Message; }
			// A failed command runs no frame. wait advances time itself and gets no extra Frame.
			if (w[0] != "wait" && error == null) Frame();
			// A frame can request quitting; the session then ends as with the quit command.
			if (Engine.QuitRequested) { Quit(); return "quit"; }
			return (error != null ? "! " + error + "\n" : "") + Screen();
		}

		/// <summary>One frame; when it loads a scene, that scene's first frame too (its Start runs), as a player sees it before touching it.</summary>
		static void Frame()
		{
			int escena = Engine.ActiveScene;
			Engine.Frame();
			// If a click loads scene 1 while scene 0 is active, this second frame runs scene 1's
			// first frame.
			if (Engine.ActiveScene != escena) Engine.Frame();
		}

		static string Arg(string[] w, int i)
		{
			// The exception reaches Run's catch and shows as "! click needs an object".
			if (i >= w.Length) throw new ArgumentException(w[0] + " needs " + (i == 1 ? "an object" : "a value"));
			return w[i];
		}

		void Quit()
		{
			// OnApplicationQuit is broadcast at most once, even when quit is typed and a frame
			// also requests quitting.
			if (Ended) return;
			Engine.Broadcast("OnApplicationQuit", null);
			Ended = true;
		}

		/// <summary>Finds what a command names: an active object, Type.Value (a button by its function) or Type.Method (with arg, one taking it).</summary>
		static string Send(string target, string message, object value, string arg = null)
		{
			int dot = target.IndexOf('.');
			// A target with no dot, or one starting with a dot, is only looked up as an object
			// name.
			if (dot > 0)
			{
				string type = target.Substring(0, dot), member = target.Substring(dot + 1);
				var candidates = Engine.SceneObjects().Where(g => g.activeInHierarchy)
					.SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(c => c.GetType().Name == type).ToList();
				if (candidates.Count > 0)
				{
					// An enum field named function makes member a function name: "T.Play" picks
					// the first touchable T whose function prints as Play.
					FieldInfo function = candidates[0].GetType().GetField("function");
					if (function != null && function.FieldType.IsEnum)
					{
						MonoBehaviour button = candidates.FirstOrDefault(c => function.GetValue(c).ToString() == member && Touchable(c.gameObject));
						if (button == null) return "no active " + type + " with function " + member;
						return Engine.SendTo(button, message, value) ? null : type + " has no " + message;
					}
					// Otherwise member must be a public instance method, with one parameter when
					// arg is given and none otherwise. Only click invokes it, and only on the
					// first candidate.
					MethodInfo m = candidates[0].GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == member && x.GetParameters().Length == (arg == null ? 0 : 1));
					if (m != null && message == "OnClick")
					{
						// ChangeType failures are not TargetInvocationException, so they reach
						// Run's catch. Exceptions thrown by the method are logged and reported by
						// type name.
						try { m.Invoke(candidates[0], arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) }); }
						catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return member + " threw " + e.InnerException.GetType().Name; }
						return null;
					}
				}
				else if (GameObject.Find(target) == null)
					return "no active " + type;
			}
			// Reached when no component type matched but an object has the full name, dots
			// included, or when neither a function field nor a usable method matched.
			GameObject go = GameObject.Find(target);
			if (go == null) return "no active object " + target;
			if (!Touchable(go)) return target + " can't be touched (its collider is off)";
			bool received = false;
			// Every MonoBehaviour on the object gets the message; it succeeds if any of them
			// answers.
			foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>()) received |= Engine.SendTo(c, message, value);
			return received ? null : target + " does not answer " + message;
		}

		/// <summary>A touch reaches an object unless its collider is switched off (a locked button).</summary>
		static bool Touchable(GameObject go)
		{
			Collider col = go.GetComponent<Collider>();
			// An object with no collider can always be touched.
			return col == null || col.enabled;
		}

		/// <summary>The player types text into an input: the text of its label.</summary>
		static string Write(string input, string text)
		{
			GameObject go = GameObject.Find(input);
			UILabel label = go == null ? null : go.GetComponent<UILabel>();
			if (label == null) return "no active input " + input;
			label.text = text;
			return null;
		}

		static string Drag(string item, string surface)
		{
			GameObject from = GameObject.Find(item), to = GameObject.Find(surface);
			if (from == null) return "no active object " + item;
			if (to == null) return "no active object " + surface;
			UIDragDropItem drag = from.GetComponent<UIDragDropItem>();
			if (drag == null) return item + " can't be dragged";
			drag.DropOn(to);
			return null;
		}

		static string Select(string popup, string value)
		{
			GameObject go = GameObject.Find(popup);
			UIPopupList list = go == null ? null : go.GetComponent<UIPopupList>();
			if (list == null) return "no active popup list " + popup;
			// An unknown value is rejected and the popup keeps its current value.
			if (!list.items.Contains(value)) return popup + " has no item " + value;
			list.value = value;
			return null;
		}

		/// <summary>The screen: each active panel in hierarchy order with its labels and sprites, and the sounds played since the last time.</summary>
		public static string Screen()
		{
			var sb = new StringBuilder();
			sb.Append("== scene ").Append(Engine.ActiveScene).Append(" ==\n");
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				// Objects with "no builder" in their name are listed even without a panel.
				if (go.name.Contains("no builder")) sb.Append("[").Append(go.name).Append("]\n");
				UIPanel panel = go.GetComponent<UIPanel>();
				if (panel == null || !panel.enabled) continue;
				var items = new List<string>();
				Collect(go.transform, items, true);
				sb.Append("[").Append(go.name).Append("]");
				if (items.Count > 0) sb.Append(" ").Append(string.Join(" | ", items));
				sb.Append("\n");
			}
			if (Engine.Played.Count > 0) sb.Append("sounds: ").Append(string.Join(", ", Engine.Played)).Append("\n");
			// Clearing after each screen means each sound is reported once.
			Engine.Played.Clear();
			return sb.ToString().TrimEnd('\n');
		}

		static void Collect(Transform t, List<string> items, bool top)
		{
			GameObject go = t.gameObject;
			// Nested panels are skipped because Screen gives them their own line. Inactive
			// subtrees are skipped too.
			if (!go.activeInHierarchy || (!top && go.GetComponent<UIPanel>() != null)) return;
			UILabel label = go.GetComponent<UILabel>();
			// Newlines become spaces so each panel stays on one line.
			if (label != null && label.enabled && !string.IsNullOrEmpty(label.text)) items.Add(label.text.Replace("\n", " "));
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName)) items.Add("<" + sprite.spriteName + ">");
			foreach (Transform c in t) Collect(c, items, false);
		}
	}
}
