// Stand-in support: the settings that the host and the stand-ins read (environment variables).
// Not part of any outside library; tests may set the values directly.
using System;
using System.IO;

namespace Stubs
{
	public static class Settings
	{
		/// <summary>GAME_DATA_DIR: the data folder (Application.persistentDataPath).</summary>
		public static string DataDir = Env("GAME_DATA_DIR", Path.Combine(Environment.CurrentDirectory, "data"));
		/// <summary>GAME_LANGUAGE: the system language (Application.systemLanguage), e.g. Spanish, English.</summary>
		public static string Language = Env("GAME_LANGUAGE", "English");
		/// <summary>GAME_USER: the local user of the online stand-ins (Google Play Games, Facebook).</summary>
		public static string User = Env("GAME_USER", "player1");
		/// <summary>GAME_ONLINE_DIR: the folder that the online stand-ins share between runs.</summary>
		public static string OnlineDir = Env("GAME_ONLINE_DIR", Path.Combine(Path.GetTempPath(), "game-online"));
		/// <summary>GAME_SEED: the random seed; empty for a seed from the clock.</summary>
		public static string Seed = Env("GAME_SEED", "");

		static string Env(string name, string def)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? def : v;
		}
	}
}
