// The start: `dotnet run --project player -- [SCENE] [--editor[=PLATFORM]] [--screen=WxH]` starts the game at SCENE (a build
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
				if (arg.StartsWith("--editor"))
				{
					editor = true;
					// --editor=OSXEditor: the editor on that platform.
					if (arg.Length > 9) UnityEngine.Application.platform = Enum.Parse<UnityEngine.RuntimePlatform>(arg.Substring(9));
				}
				else if (arg.StartsWith("--screen="))
				{
					string[] size = arg.Substring(9).Split('x');
					UnityEngine.Screen.width = int.Parse(size[0]);
					UnityEngine.Screen.height = int.Parse(size[1]);
				}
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
