// The start: `dotnet run --project player -- [SCENE] [--editor]` starts the game at SCENE (a build
// index or a scene name, 0 by default) and reads the player's commands, one a line, from standard input.
using System;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = "0";
			bool editor = false;
			foreach (string arg in args)
			{
				if (arg == "--editor") editor = true;
				else scene = arg;
			}
			Session session = Session.Start(scene, editor);
			if (session == null) return 2;
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (!session.Execute(line, Console.Out)) break;
			}
			session.Quit();
			return 0;
		}
	}
}
