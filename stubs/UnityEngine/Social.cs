// Stand-in for Unity's social API (UnityEngine.Social and UnityEngine.SocialPlatforms): the local user signs in
// as Stubs.Settings.User; leaderboards, achievements and the players who have signed in are kept as text files in
// <OnlineDir>/social.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	/// <summary>
	/// Unlike Unity's IUserProfile, which also has isFriend, state and image, this one has only a
	/// name and an id.
	/// </summary>
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
		void Authenticate(Action<bool, string> callback);
	}

	/// <summary>
	/// Unity's IScore also has a date and its own ReportScore method; this one has neither.
	/// </summary>
	public interface IScore
	{
		string leaderboardID { get; set; }
		long value { get; set; }
		string userID { get; }
		string formattedValue { get; }
		int rank { get; }
	}

	/// <summary>
	/// Unity's ISocialPlatform also loads users, achievements and achievement descriptions and
	/// creates leaderboards. This stub keeps only the calls listed here.
	/// </summary>
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void LoadScores(string leaderboardID, Action<IScore[]> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	/// <summary>The local user: Stubs.Settings.User once Authenticate has been called.</summary>
	public class LocalUser : ILocalUser
	{
		bool signedIn;

		public bool authenticated { get { return signedIn; } }
		public string userName { get { return signedIn ? Stubs.Settings.User : ""; } }
		public string id { get { return signedIn ? Stubs.Settings.User : "0"; } }

		public void Authenticate(Action<bool> callback)
		{
			SignIn();
			if (callback != null)
				callback(true);
		}

		public void Authenticate(Action<bool, string> callback)
		{
			SignIn();
			if (callback != null)
				callback(true, null);
		}

		void SignIn()
		{
			signedIn = true;
			LocalSocialPlatform.AddPlayer(Stubs.Settings.User);
		}

		public void SignOut()
		{
			signedIn = false;
		}
	}

	public class Score : IScore
	{
		public string leaderboardID { get; set; }
		public long value { get; set; }
		public string userID { get; set; }
		public int rank { get; set; }
		public string formattedValue { get { return value.ToString(CultureInfo.InvariantCulture); } }
	}

	/// <summary>
	/// The default platform. Files: &lt;OnlineDir&gt;/social/leaderboard_ID.txt (user, best score) and
	/// &lt;OnlineDir&gt;/social/achievements_USER.txt (achievement, progress); tab-separated lines.
	/// </summary>
	public class LocalSocialPlatform : ISocialPlatform
	{
		readonly LocalUser user = new LocalUser();

		/// <summary>The screens shown ("leaderboard", "achievements"), newest last.</summary>
		public static readonly List<string> Shown = new List<string>();

		public ILocalUser localUser { get { return user; } }

		public static string Folder
		{
			get { return Path.Combine(Stubs.Settings.OnlineDir, "social"); }
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!user.authenticated)
			{
				if (callback != null)
					callback(false);
				return;
			}
			Dictionary<string, long> scores = Read(FileName("leaderboard_", board));
			long old;
			if (!scores.TryGetValue(user.id, out old) || score > old)
				scores[user.id] = score;
			Write(FileName("leaderboard_", board), scores);
			if (callback != null)
				callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!user.authenticated)
			{
				if (callback != null)
					callback(false);
				return;
			}
			string file = FileName("achievements_", user.id);
			Dictionary<string, long> done = Read(file);
			// Progress is rounded to a whole number before it is stored, and a lower report never
			// replaces a higher one. Unity's IAchievement keeps percentCompleted as a double.
			long p = (long)Math.Round(progress);
			long old;
			if (!done.TryGetValue(achievementID, out old) || p > old)
				done[achievementID] = p;
			Write(file, done);
			if (callback != null)
				callback(true);
		}

		/// <summary>The scores of a board, best first.</summary>
		public void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			IScore[] scores = Read(FileName("leaderboard_", leaderboardID)).OrderByDescending(kv => kv.Value)
				.Select((kv, i) => (IScore)new Score { leaderboardID = leaderboardID, userID = kv.Key, value = kv.Value, rank = i + 1 }).ToArray();
			if (callback != null)
				callback(scores);
		}

		/// <summary>The users who have signed in on this folder, first sign-in first (file players.txt, one a line).</summary>
		public static List<string> Players()
		{
			string file = Path.Combine(Folder, "players.txt");
			return File.Exists(file) ? File.ReadAllLines(file).Where(l => l.Length > 0).ToList() : new List<string>();
		}

		internal static void AddPlayer(string user)
		{
			if (Players().Contains(user))
				return;
			Directory.CreateDirectory(Folder);
			File.AppendAllLines(Path.Combine(Folder, "players.txt"), new[] { user });
		}

		/// <summary>The achievements of a user with their progress (0 to 100).</summary>
		public static Dictionary<string, long> Achievements(string userId)
		{
			return Read(FileName("achievements_", userId));
		}

		public void ShowAchievementsUI()
		{
			Shown.Add("achievements");
		}

		public void ShowLeaderboardUI()
		{
			Shown.Add("leaderboard");
		}

		static string FileName(string prefix, string id)
		{
			string name = prefix + (id ?? "");
			foreach (char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			return Path.Combine(Folder, name + ".txt");
		}

		static Dictionary<string, long> Read(string file)
		{
			Dictionary<string, long> d = new Dictionary<string, long>();
			if (!File.Exists(file))
				return d;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] f = line.Split('\t');
				long v;
				if (f.Length >= 2 && long.TryParse(f[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
					d[f[0]] = v;
			}
			return d;
		}

		static void Write(string file, Dictionary<string, long> d)
		{
			Directory.CreateDirectory(Folder);
			File.WriteAllLines(file, d.Select(kv => kv.Key + "\t" + kv.Value.ToString(CultureInfo.InvariantCulture)));
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform active;

		/// <summary>The platform the calls go to; a LocalSocialPlatform unless one is set.</summary>
		public static ISocialPlatform Active
		{
			get
			{
				if (active == null)
					active = new LocalSocialPlatform();
				return active;
			}
			set { active = value; }
		}

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			Active.LoadScores(leaderboardID, callback);
		}

		public static void ShowAchievementsUI()
		{
			Active.ShowAchievementsUI();
		}

		public static void ShowLeaderboardUI()
		{
			Active.ShowLeaderboardUI();
		}
	}
}
