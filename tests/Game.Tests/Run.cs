using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Reflection;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>A fresh run of the host in new data and online folders.</summary>
	public class Run
	{
		public readonly Session Session = new Session();
		public string Screen;

		/// <param name="data">The data folder of an earlier run, for a second start; a new one when null.</param>
		public Run(string user = "player1", string online = null, string data = null)
		{
			Stubs.Settings.DataDir = data ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Stubs.Settings.OnlineDir = online ?? Path.Combine(Stubs.Settings.DataDir, "online");
			Stubs.Settings.User = user;
			Stubs.Settings.Language = "English";
			Stubs.Settings.Seed = "7";
			ResetStatics();
			Screen = Session.Start();
		}

		public string Do(params string[] commands)
		{
			foreach (string c in commands)
			{
				Screen = Session.Run(c);
				Assert.False(Screen.StartsWith("! "), c + ": " + Screen);
			}
			return Screen;
		}

		static Dictionary<FieldInfo, object> initial;

		/// <summary>Each run of the program starts with its static fields as new, as a new process does.</summary>
		static void ResetStatics()
		{
			if (initial == null)
			{
				initial = new Dictionary<FieldInfo, object>();
				foreach (Assembly a in new[] { typeof(Manager).Assembly, typeof(Stubs.Engine).Assembly })
					foreach (Type t in a.GetTypes())
					{
						if (t.ContainsGenericParameters || t == typeof(Stubs.Settings) || t == typeof(Stubs.Engine)) continue;
						RuntimeHelpers.RunClassConstructor(t.TypeHandle);
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
							if (!f.IsLiteral) initial[f] = f.GetValue(null);
					}
				return;
			}
			foreach (var kv in initial)
			{
				object now = kv.Key.GetValue(null), v = kv.Value;
				if (kv.Key.IsInitOnly || ReferenceEquals(now, v))
				{
					if (now is IList l && !(now is Array)) l.Clear();
					else if (now is IDictionary d) d.Clear();
					if (kv.Key.IsInitOnly) continue;
				}
				if (v is ICollection c && c.Count == 0 && !(v is Array)) v = Activator.CreateInstance(v.GetType());
				kv.Key.SetValue(null, v);
			}
		}
	}
}
