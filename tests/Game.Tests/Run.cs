using System;
using System.IO;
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

		public Run(string user = "player1", string online = null)
		{
			Stubs.Settings.DataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Stubs.Settings.OnlineDir = online ?? Path.Combine(Stubs.Settings.DataDir, "online");
			Stubs.Settings.User = user;
			Stubs.Settings.Language = "English";
			Stubs.Settings.Seed = "7";
			Screen = Session.Start();
		}

		public string Do(params string[] commands)
		{
			foreach (string c in commands)
			{
				Screen = Session.Run(c);
				Assert.DoesNotContain("! ", Screen.Substring(0, Math.Min(2, Screen.Length)));
			}
			return Screen;
		}
	}
}
