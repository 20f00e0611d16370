// The start: it does the engine's part. It loads scene 0, then reads one command a line from
// standard input and prints the screen after each (see README).
using System;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var session = new Session();
			Console.WriteLine(session.Start());
			string line;
			while (!session.Ended && (line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				Console.WriteLine("> " + line.Trim());
				Console.WriteLine(session.Run(line));
			}
			if (!session.Ended) session.Run("quit");
			return 0;
		}
	}
}
