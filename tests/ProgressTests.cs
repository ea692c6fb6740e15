using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Progress saved as JSON in the prefs and loaded again.</summary>
	public class ProgressTests
	{
		[Fact]
		public void Progress_is_saved_to_the_prefs_file_and_loaded_at_the_next_start()
		{
			using Game game = new Game();
			ExtraPower.data.Coins = 1234;
			ExtraPower.data.Bomb = 7;
			ExtraPower.data.Score = 98765;
			ExtraPower.data.CurrentSling = 3;
			ExtraPower.save_Data();
			Assert.Contains("_Game_Data", File.ReadAllText(Path.Combine(game.DataPath, "playerprefs.json")));

			ExtraPower.Data held = ExtraPower.data;
			held.Coins = 0; held.Bomb = 0; held.Score = 0; held.CurrentSling = 0;
			Application.persistentDataPath = game.DataPath; // a new start reads the prefs file again
			ExtraPower.Load_Data();

			Assert.Same(held, ExtraPower.data);
			Assert.Equal((1234, 7, 98765L, 3), (held.Coins, held.Bomb, held.Score, held.CurrentSling));
		}
	}
}
