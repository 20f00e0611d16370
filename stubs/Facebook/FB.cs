// Stand-in for the Facebook SDK (FB): sign-in for the one local user of the settings (Stubs.Settings.User),
// app scores and friends kept in a small text store under <OnlineDir>/facebook, pictures as blank textures.
// No network: every call answers at once through its callback.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate(FBResult result);

	public enum HttpMethod
	{
		GET,
		POST,
		DELETE
	}

	/// <summary>Open Graph action type of an app request (only passed through).</summary>
	public class OGActionType
	{
		public static readonly OGActionType Send = new OGActionType("send");
		public static readonly OGActionType AskFor = new OGActionType("askfor");
		public static readonly OGActionType Turn = new OGActionType("turn");

		public readonly string Name;

		public OGActionType(string name)
		{
			Name = name;
		}
	}

	public class FBResult
	{
		public string Text { get; private set; }
		public string Error { get; private set; }
		public Texture2D Texture { get; private set; }

		public FBResult(string text, string error = null, Texture2D texture = null)
		{
			Text = text;
			Error = error;
			Texture = texture;
		}
	}

	public static class FbDebug
	{
		public static void Log(string msg)
		{
			Debug.Log("FB: " + msg);
		}

		public static void Warn(string msg)
		{
			Debug.Log("FB warning: " + msg);
		}

		public static void Error(string msg)
		{
			Debug.Log("FB error: " + msg);
		}
	}

	public static class FBUtil
	{
		/// <summary>The entries of a scores answer ({"data":[{"user":{"id","name"},"score":N}]}).</summary>
		public static List<object> DeserializeScores(string response)
		{
			object root = DeserializeJson(response);
			Dictionary<string, object> obj = root as Dictionary<string, object>;
			if (obj != null && obj.ContainsKey("data"))
				root = obj["data"];
			List<object> list = root as List<object>;
			return list ?? new List<object>();
		}

		public static string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null, bool redirect = true)
		{
			string url = "/" + facebookID + "/picture";
			List<string> args = new List<string>();
			if (width.HasValue)
				args.Add("width=" + width.Value);
			if (height.HasValue)
				args.Add("height=" + height.Value);
			if (!string.IsNullOrEmpty(type))
				args.Add("type=" + type);
			if (!redirect)
				args.Add("redirect=false");
			return args.Count == 0 ? url : url + "?" + string.Join("&", args);
		}

		/// <summary>JSON text as Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long, double, bool or null.</summary>
		public static object DeserializeJson(string json)
		{
			if (string.IsNullOrEmpty(json))
				return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
					return Convert(doc.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> d = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
						d[p.Name] = Convert(p.Value);
					return d;
				case JsonValueKind.Array:
					return e.EnumerateArray().Select(Convert).ToList();
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long l;
					if (e.TryGetInt64(out l))
						return l;
					return e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}

	public static class FB
	{
		public const string AppId = "local-app";

		static bool isInitCalled;
		static bool isLoggedIn;

		/// <summary>The app requests (invitations) sent, one message each, newest last.</summary>
		public static readonly List<string> AppRequests = new List<string>();

		public static bool IsInitialized { get { return isInitCalled; } }
		public static bool IsLoggedIn { get { return isLoggedIn; } }
		public static string UserId { get { return isLoggedIn ? Stubs.Settings.User : ""; } }
		/// <summary>
		/// Unlike the SDK's token, which Facebook issues at sign-in, this one is built from the
		/// local user name and nothing in this stub checks it.
		/// </summary>
		public static string AccessToken { get { return isLoggedIn ? "local-token-" + Stubs.Settings.User : ""; } }

		/// <summary>Forgets the session (for tests): not initialised, not logged in, no requests noted.</summary>
		public static void Reset()
		{
			isInitCalled = false;
			isLoggedIn = false;
			AppRequests.Clear();
		}

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			isInitCalled = true;
			if (onInitComplete != null)
				onInitComplete();
		}

		public static void Login(string scope = "", FacebookDelegate callback = null)
		{
			// The scope is ignored and sign-in always succeeds, with none of the SDK's dialog that
			// the user could cancel.
			isLoggedIn = true;
			Store.Register(Stubs.Settings.User);
			Answer(callback, Json(new Dictionary<string, object> {
				{ "is_logged_in", true }, { "user_id", UserId }, { "access_token", AccessToken } }), null);
		}

		public static void Logout()
		{
			isLoggedIn = false;
		}

		public static void PublishInstall(FacebookDelegate callback = null)
		{
			// Unlike the SDK, no install is reported to Facebook; the callback only gets the text
			// true.
			Answer(callback, "true", null);
		}

		public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
		{
			// The SDK opens a dialog where the user picks recipients. Here filters, excludeIds,
			// maxRecipients and data are ignored, and the answer lists exactly the ids passed in
			// to.
			AppRequests.Add(message);
			Debug.Log("FB app request: " + title + " - " + message);
			Answer(callback, Json(new Dictionary<string, object> { { "request", "request-" + AppRequests.Count }, { "to", to ?? new string[0] } }), null);
		}

		public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
		{
			string path = query ?? "";
			string args = "";
			int q = path.IndexOf('?');
			if (q >= 0)
			{
				args = path.Substring(q + 1);
				path = path.Substring(0, q);
			}
			string[] parts = path.Trim('/').Split('/');
			string node = parts[0];
			string edge = parts.Length > 1 ? parts[1] : "";
			if (node == "me" && !isLoggedIn)
			{
				Answer(callback, null, "An active access token must be used to query information about the current user.");
				return;
			}
			if (node == "me")
				node = UserId;

			if (edge == "picture")
			{
				int w = ArgInt(args, "width", 50);
				int h = ArgInt(args, "height", 50);
				Answer(callback, FBUtil.GetPictureURL(node, w, h), null, new Texture2D(w, h));
			}
			else if (edge == "scores" && method == HttpMethod.POST && node == UserId)
			{
				string s;
				long score;
				if (formData == null || !formData.TryGetValue("score", out s) || !long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out score))
				{
					Answer(callback, null, "(#100) Param score must be an integer");
					return;
				}
				// The Graph API needs the publish_actions permission to post a score, but this
				// stub posts it for any signed-in user, whatever scope was asked.
				Store.SetScore(UserId, score);
				Answer(callback, "true", null);
			}
			else if ((edge == "scores" || edge == "score") && method == HttpMethod.GET)
			{
				List<Store.Entry> entries;
				if (node == "app" || node == AppId)
				{
					int limit = 20;
					int li = args.IndexOf("limit(");
					if (li >= 0)
						int.TryParse(new string(args.Substring(li + 6).TakeWhile(char.IsDigit).ToArray()), out limit);
					entries = Store.Load().Where(e => e.HasScore).OrderByDescending(e => e.Score).Take(limit).ToList();
				}
				else
				{
					entries = Store.Load().Where(e => e.HasScore && e.Id == node).ToList();
				}
				List<object> data = new List<object>();
				foreach (Store.Entry e in entries)
				{
					data.Add(new Dictionary<string, object> {
						{ "user", new Dictionary<string, object> { { "id", e.Id }, { "name", e.Name } } },
						{ "score", e.Score },
						{ "application", new Dictionary<string, object> { { "id", AppId }, { "name", "Soccer Heroes" } } } });
				}
				Answer(callback, Json(new Dictionary<string, object> { { "data", data } }), null);
			}
			else if (edge == "friends" && method == HttpMethod.GET)
			{
				// The Graph API returns only friends who also use the app and granted friend
				// access, but this stub lists every stored user except the one queried, so all
				// local users count as friends.
				List<object> data = Store.Load().Where(e => e.Id != node)
					.Select(e => (object)new Dictionary<string, object> { { "id", e.Id }, { "name", e.Name } }).ToList();
				Answer(callback, Json(new Dictionary<string, object> { { "data", data } }), null);
			}
			else if (edge == "" && method == HttpMethod.GET)
			{
				Store.Entry me = Store.Load().FirstOrDefault(e => e.Id == node);
				if (me == null)
					Answer(callback, null, "(#803) Some of the aliases you requested do not exist: " + node);
				else
					Answer(callback, Json(new Dictionary<string, object> { { "id", me.Id }, { "name", me.Name } }), null);
			}
			else
			{
				Answer(callback, null, "Unsupported request: " + method + " " + query);
			}
		}

		static void Answer(FacebookDelegate callback, string text, string error, Texture2D texture = null)
		{
			if (callback != null)
				callback(new FBResult(text, error, texture));
		}

		static string Json(object o)
		{
			return JsonSerializer.Serialize(o);
		}

		static int ArgInt(string args, string name, int def)
		{
			foreach (string a in args.Split('&'))
			{
				int v;
				if (a.StartsWith(name + "=") && int.TryParse(a.Substring(name.Length + 1), out v))
					return v;
			}
			return def;
		}

		/// <summary>The shared store: &lt;OnlineDir&gt;/facebook/users.txt, one line a user: id, name, score (empty until posted), tab-separated.</summary>
		public static class Store
		{
			public class Entry
			{
				public string Id;
				public string Name;
				public bool HasScore;
				public long Score;
			}

			public static string FilePath
			{
				get { return Path.Combine(Stubs.Settings.OnlineDir, "facebook", "users.txt"); }
			}

			public static List<Entry> Load()
			{
				List<Entry> list = new List<Entry>();
				if (!File.Exists(FilePath))
					return list;
				foreach (string line in File.ReadAllLines(FilePath))
				{
					string[] f = line.Split('\t');
					if (f.Length < 2 || f[0] == "")
						continue;
					Entry e = new Entry { Id = f[0], Name = f[1] };
					e.HasScore = f.Length > 2 && long.TryParse(f[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out e.Score);
					list.Add(e);
				}
				return list;
			}

			public static void Save(List<Entry> list)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
				string tmp = FilePath + "." + Guid.NewGuid().ToString("N") + ".tmp";
				File.WriteAllLines(tmp, list.Select(e => e.Id + "\t" + e.Name + "\t" + (e.HasScore ? e.Score.ToString(CultureInfo.InvariantCulture) : "")));
				File.Move(tmp, FilePath, true);
			}

			/// <summary>Adds the user (name = id) when not there yet.</summary>
			public static void Register(string user)
			{
				List<Entry> list = Load();
				if (list.Any(e => e.Id == user))
					return;
				list.Add(new Entry { Id = user, Name = user });
				Save(list);
			}

			public static void SetScore(string user, long score)
			{
				List<Entry> list = Load();
				Entry e = list.FirstOrDefault(x => x.Id == user);
				if (e == null)
				{
					e = new Entry { Id = user, Name = user };
					list.Add(e);
				}
				e.HasScore = true;
				e.Score = score;
				Save(list);
			}
		}
	}
}
