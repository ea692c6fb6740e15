// The engine's part: the build settings' scenes (0 loader, 1 StartScreen, 2-4 the three rooms)
// and the sample scenes, each built in code as its scene file would hold it, and the assets
// Resources.Load asks for.
using UnityEngine;

namespace Player
{
	public static class BuildSettings
	{
		static bool registered;

		public static void Register()
		{
			if (registered) return;
			registered = true;
			Engine.AddScene("Loader", Scenes.Loader);
			Engine.AddScene("StartScreen", Scenes.StartScreen);
			Engine.AddScene("Room1", Scenes.Room1);
			Engine.AddScene("Room2", Scenes.Room2);
			Engine.AddScene("Room3", Scenes.Room3);
			Engine.AddScene("SocialTest", Scenes.SocialTest);
			Engine.AddScene("NetworkTest", Scenes.NetworkTest);
			Engine.AddScene("Widgets", Scenes.Widgets);
			Engine.AddScene("Legacy", Scenes.Legacy);
			Engine.AddScene("SocialTestOwnAccount", () => Scenes.SocialTest(PRIDALINMultiplayerSocialManager.Account.Eltetix));
			Engine.AddScene("Leaderboard", Scenes.Leaderboard);
			Engine.AddScene("NetworkInvite", () => Scenes.NetworkTest("player2"));
			Resources.Register("PRIDALINData/Textures/Hud/Hud", Scenes.Hud());
		}
	}
}
