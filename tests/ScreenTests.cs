/*
 * Plays the in-room screens (caught, power, coin, pause, demolition and share) through clicks,
 * keys and waits on a room from RoomTests.Room, then checks UIScript.ScreenNo, the loaded level,
 * texts and saved prefs. Room here also sets the wind power, 10 unless given, and zeroes the best
 * score. Caught waits in one-second steps, at most 60, until Monster_AI.Attacked, then 0.6 s more
 * before reading texts. NextStart resets the engine and the creation flags and points the data
 * path at the same folder, so the next Start reads the saved prefs. OnScreen asks whether any
 * camera shows the named object.
 */
using System.Linq;
using Player;
using PRIDALIN;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The in-level screens in the rooms, and the rules they rest on.</summary>
	public class ScreenTests
	{
		static Game Room(string scene = "2", int stagesDone = 0, int wind = 10)
		{
			ExtraPower.data.WindPower1 = wind;
			ExtraPower.data.Score = 0;
			return RoomTests.Room(scene, stagesDone);
		}
		static string Caught(Game game)
		{
			for (int i = 0; i < 60 && !Monster_AI.Attacked; i++) game.Run("wait 1");
			return game.Run("wait 0.6", "texts");
		}
		/// <summary>The game started again on the same prefs.</summary>
		static Game NextStart(Game game, string scene)
		{
			Engine.Reset();
			// Cleared so the next start creates these startup objects again.
			StartGame.Created = IAPCreator.created = false;
			Application.persistentDataPath = game.DataPath;
			return game.Start(scene);
		}
		static UIScript UI { get { return UIScript.Instance; } }
		static bool OnScreen(string name) { return Session.CameraShowing(Session.Named(name, false), out _) != null; }

		[Fact]
		public void Short_of_wind_power_the_buy_popup_adds_quick_power_and_the_shock_kills_the_attackers()
		{
			using Game game = Room();
			// Three attackers at ten percent each ask for 30% while only 10 is held.
			Assert.Contains("PowerPopup/PowerRequiredPer: 30%", Caught(game));
			game.Run("click Power", "wait 0.6");
			Assert.Equal(4, UI.ScreenNo);
			// The quick power buy makes the second Power click work: the wind power is spent to 0
			// and every zombie dies.
			game.Run("click BuyQucikPower", "wait 0.6", "click Power", "wait 1.5");
			Assert.Equal(0, ExtraPower.data.WindPower1);
			Assert.True(ZombiesManagment.Instance.Zombie2.All(z => z.GetComponent<Monster_AI>().Dead));
		}

		[Fact]
		public void The_coin_screen_buys_packs_through_the_store_and_its_back_buttons_lead_to_the_caught_screen()
		{
			using Game game = Room();
			Caught(game);
			game.Run("click Power", "wait 0.6", "click GetCoins", "wait 0.8", "click Coin_2");
			// Without a payment the pack adds nothing; Billing.Paid is turned on only around the
			// purchase and off again in finally.
			Assert.Equal(0, ExtraPower.data.Coins);
			Billing.Paid = true;
			try { game.Run("click Coin_2", "click Restore_Purchase"); }
			finally { Billing.Paid = false; }
			// The paid pack adds 2500 coins and is saved in the prefs at once.
			Assert.Equal(2500, ExtraPower.data.Coins);
			Assert.Contains("2500", PlayerPrefs.GetString("_Game_Data"));
			game.Run("click CoinBack", "wait 0.8");
			Assert.False(Session.Named("CoinPurchaseScreen", true).activeSelf);
			game.Run("click BuyPopup_Close", "wait 0.6");
			// The back path runs coin screen, then buy popup closed (screen 3), then power popup
			// closed, which returns to the caught screen (5).
			Assert.Equal(3, UI.ScreenNo);
			string caught = game.Run("click Power_Close", "wait 1.2", "texts");
			Assert.Equal(5, UI.ScreenNo);
			Assert.Contains("CaughtPopup/LocalCoinsCaught: 2500", caught);
		}

		[Fact]
		public void When_the_caught_timer_runs_out_the_caught_screen_shows_the_score_and_keeps_the_best()
		{
			using Game game = Room();
			ExtraPower.data.Score = 500;
			UIScript.sc = 700;
			game.Run("wait 4", RoomTests.Down(new Vector3(0f, 0f, 12f)));
			// The press is held across the catch, so the release after it must fire no ball.
			ZombiesManagment.Instance.Zombie2[0].GetComponent<Monster_AI>().time = 1.5f;
			Caught(game);
			game.Run("up", "frames 2");
			Assert.Empty(CreateBall.Instance.InuseList);
			string texts = game.Run("wait 5", "texts");
			Assert.Contains("CaughtPopup/MyScore: 700", texts);
			// 700 beats the stored 500, so it becomes the high score and is saved.
			Assert.Contains("CaughtPopup/HighScore: 700", texts);
			Assert.Contains("\"Score\":700", PlayerPrefs.GetString("_Game_Data"));
			Assert.True(OnScreen("NewGame"));
		}

		[Fact]
		public void The_demolition_round_loads_bombs_runs_a_clock_that_pausing_stops_and_grades_the_room()
		{
			using Game game = Room("2", 3);
			UIScript.Current_Coin2 = 12;
			// After three stages this is the demolition round: bomb balls are loaded and every
			// Level1 piece is active.
			Assert.True(CreateBall.Instance.isbomblevel && Session.Named("Level1", false).transform.Cast<Transform>().All(t => t.gameObject.activeSelf));
			game.Run("wait 4", RoomTests.Down(new Vector3(0f, 0f, 16f)), "up", "wait 1", "click Stop");
			int left = DrawLine.Instance.Seconds;
			game.Run("wait 5");
			// While paused, the clock's Seconds does not change.
			Assert.Equal(left, DrawLine.Instance.Seconds);
			string texts = game.Run("click Stop", "wait 30", "texts");
			// When the clock runs out, screen 6 shows, the 12 round coins go to Coins and the room
			// is graded C+.
			Assert.Equal((6, 12), (UI.ScreenNo, ExtraPower.data.Coins));
			Assert.Contains("DestroyPopup/LocalCoins2: 12", texts);
			Assert.Contains("Grade/GradeText: C+", texts);
			Assert.Equal(("Room1", 1280), (DrawLine.Instance.BeforeDestrotion.mainTexture.name, DrawLine.Instance.AfterDestrotion.mainTexture.width));
			game.Run("wait 1.2", "click Continue", "frames 1");
			// Continue loads level 3; the next two continues go to 4 and then 2.
			Assert.Equal((3, 3), (Application.loadedLevel, UIScript.Current_Level));
			foreach (int next in new[] { 4, 2 })
			{
				Engine.Message(UIScript.Instance, "Action_Continue", null);
				game.Run("frames 1");
				Assert.Equal(next, Application.loadedLevel);
			}
		}

		[Fact]
		public void Main_leaves_the_demolition_screen_for_the_loader_and_home()
		{
			using Game game = Room("2", 3);
			// Main near the round's end loads level 1.
			game.Run("wait 27", "click Main", "wait 1");
			Assert.Equal(1, Application.loadedLevel);
		}

		[Fact]
		public void Pause_freezes_the_zombies_and_hides_the_sling_until_resumed()
		{
			using Game game = Room();
			game.Run("wait 5", "click Stop", "wait 0.6");
			Monster_AI ai = ZombiesManagment.Instance.Zombie2[0].GetComponent<Monster_AI>();
			float at = ai.time;
			Assert.True(OnScreen("Replay"));
			Assert.Contains("Sling/Ball inactive", game.Run("wait 3", "find Ball"));
			// While paused the zombie's curve time stays put and the sling stays hidden; both
			// resume after the second Stop.
			Assert.Equal(at, ai.time);
			game.Run("click Stop", "wait 1");
			Assert.True(ai.time > at && !DrawLine.Pause);
			Assert.Contains("Sling/Ball active", game.Run("find Ball"));
		}

		[Fact]
		public void A_pause_before_a_zombie_s_delayed_start_keeps_the_time_left()
		{
			using Game game = Room();
			// The pause falls before the second zombie's delayed start: 0.3 s after resuming it
			// hasn't begun, 0.8 s after it has.
			game.Run("wait 4", "click Stop", "wait 3", "click Stop", "wait 0.3");
			Monster_AI ai = ZombiesManagment.Instance.Zombie2[1].GetComponent<Monster_AI>();
			Assert.NotEqual("walk with shield1", ai.CurrentAnimationClip);
			game.Run("wait 0.5");
			Assert.Equal("walk with shield1", ai.CurrentAnimationClip);
		}

		[Fact]
		public void Back_pauses_resumes_closes_the_popups_and_leaves_the_caught_screen_for_the_menu()
		{
			using Game game = Room();
			// Escape toggles the pause, closes the power popup back to screen 3, then to the
			// caught screen 5, then leaves for level 1.
			game.Run("wait 5", "key Escape");
			Assert.True(DrawLine.Pause);
			game.Run("wait 0.6", "key Escape");
			Assert.False(DrawLine.Pause);
			Caught(game);
			game.Run("click Power", "wait 0.6", "key Escape", "wait 0.6");
			Assert.Equal(3, UI.ScreenNo);
			game.Run("key Escape", "wait 1.2");
			Assert.Equal(5, UI.ScreenNo);
			game.Run("key Escape", "wait 1");
			Assert.Equal(1, Application.loadedLevel);
		}

		[Fact]
		public void Replay_starts_the_room_over_and_the_sling_fires_again()
		{
			using Game game = Room("2", 2);
			UIScript.sc = 300;
			game.Run("wait 5", "click Stop", "wait 0.6", "click Replay", "wait 12");
			// Replay starts over at stage 1 with the score cleared, though two stages were done.
			Assert.Equal((1, 0L), (DrawLine.Level1Counter, UIScript.sc));
			game.Run(RoomTests.Down(new Vector3(0f, 0f, 12f)), "up", "frames 2");
			Assert.True(Session.Named("Ball0", false));
		}

		[Fact]
		public void NewGame_leaves_the_caught_screen_for_a_new_first_stage()
		{
			using Game game = Room("2", 2);
			Caught(game);
			game.Run("wait 5", "click NewGame", "wait 6");
			// NewGame goes to screen 1 at stage 1 with Attacked cleared and the sling back.
			Assert.Equal((1, 1, false), (UI.ScreenNo, DrawLine.Level1Counter, Monster_AI.Attacked));
			Assert.False(OnScreen("NewGame"));
			Assert.Contains("Sling/Ball active", game.Run("find Ball"));
		}

		[Fact]
		public void MainMenu_from_the_pause_goes_home_unpaused()
		{
			using Game game = Room("2", 2);
			game.Run("wait 5", "click Stop", "wait 0.6", "click MainMenu", "wait 1");
			// Leaving from the pause also clears the stage counter and the pause flag.
			Assert.Equal((1, 0, false), (Application.loadedLevel, DrawLine.Level1Counter, DrawLine.Pause));
		}

		[Fact]
		public void PowerIncrease_buys_ten_percent_wind_power_for_100_coins()
		{
			using Game game = Room();
			ExtraPower.data.Coins = 250;
			string texts = game.Run("wait 5", "click Stop", "wait 0.7", "click PowerIncrease", "click PowerIncrease", "click PowerIncrease", "click Stop", "texts");
			// Each click costs 100 coins for 10%: from 250 two clicks succeed, leaving 50 coins
			// and wind 30, and the third is refused.
			Assert.Equal((50, 30), (ExtraPower.data.Coins, ExtraPower.data.WindPower1));
			Assert.Contains("PowerPerText: 30%", texts);
		}

		[Fact]
		public void Sling_changes_the_sling_in_turn_and_the_next_start_keeps_it()
		{
			using Game game = Room();
			game.Run("wait 5", "click Stop", "wait 0.7", "click PausePopup/Sling", "click PausePopup/Sling");
			// Two clicks from sling 0 show Sling2 and hide Sling1.
			Assert.True(Session.Named("Sling2", false) && !Session.Named("Sling1", false));
			// Clearing the field in memory shows that the next start reads sling 2 from the saved
			// prefs.
			ExtraPower.data.CurrentSling = 0;
			NextStart(game, "2").Run("wait 5", "click Stop", "wait 0.7");
			Assert.Equal(2, DrawLine.Instance.SlingNo);
			game.Run("click PausePopup/Sling", "click PausePopup/Sling", "click PausePopup/Sling");
			Assert.Equal(0, DrawLine.Instance.SlingNo);
		}

		[Fact]
		public void Sound_off_is_kept_and_the_next_start_plays_muted()
		{
			using Game game = RoomTests.Room("0");
			game.Run("wait 1", "click Play", "wait 5", "click Stop", "wait 0.7", "click Sound");
			// Sound off saves 0 and mutes; the volume is then forced back to 1, so the next start
			// has to mute from the prefs.
			Assert.Equal((0, 0f), (PlayerPrefs.GetInt("Sound"), AudioListener.volume));
			AudioListener.volume = 1f;
			NextStart(game, "0").Run("wait 1", "click Play", "wait 1");
			Assert.Equal((false, 0f), (MainScUi.Sound, AudioListener.volume));
			Assert.Equal("SoundOff", Session.Named("Sound", true).GetComponent<Renderer>().sharedMaterial.mainTexture.name);
		}

		[Fact]
		public void The_caught_screen_signs_in_and_shows_the_best_scores()
		{
			string[] ids = SocialTests.Ids(1);
			// One account is signed in, so the leaderboard shows its name and the stored best
			// score of 900.
			FB.AccountsFile = SocialTests.Facebook(ids[0], ids, "Kim Room");
			PRIDALINMultiplayerSocialManager.WebServiceURL = SocialTests.service.Url;
			using Game game = Room();
			ExtraPower.data.Score = 900;
			Caught(game);
			string texts = game.Run("wait 5", "click SignIn", "wait 4", "texts");
			Assert.Contains("CaughtPopup/Leaderboard/UserName: Kim Room", texts);
			Assert.Contains("Row1/Text_Score: 900", texts);
		}

		[Fact]
		public void The_room_s_share_button_posts_the_score_and_the_overlay_tells_it_is_done()
		{
			string[] ids = SocialTests.Ids(1);
			FB.AccountsFile = SocialTests.Facebook(ids[0], ids, "Lou");
			PRIDALINMultiplayerSocialManager.WebServiceURL = SocialTests.service.Url;
			using Game game = RoomTests.Room("0");
			game.Run("wait 1", "click SignIn", "wait 4", "click Play", "wait 1");
			Caught(game);
			Assert.Contains("Hud(Clone)/StatusText: Done", game.Run("wait 5", "click FbShare", "texts"));
			// The processing overlay stays up 3.5 s later and keeps input off.
			PRIDALIN.PRIDALINHud.Instance.ShowProcessingHud("Sharing");
			game.Run("wait 3.5");
			Assert.True(PRIDALIN.PRIDALINHud.Instance.gameObject.activeSelf && !InputX.enabled);
		}

		[Fact]
		public void A_shock_costs_ten_percent_for_each_living_zombie_on_the_last_stretch()
		{
			using Game game = Room(wind: 19);
			game.Run("wait 4");
			Monster_AI[] ai = ZombiesManagment.Instance.Zombie2.Select(z => z.GetComponent<Monster_AI>()).ToArray();
			// Two zombies on the last stretch need 20; with 19 the power screen opens and nothing
			// is spent, while 20 is spent to 0 and kills only those two.
			ai[0].time = ai[1].time = 0.8f;
			UI.Action_Power();
			Assert.Equal((4, 19), (UI.ScreenNo, ExtraPower.data.WindPower1));
			ExtraPower.data.WindPower1 = 20;
			UI.Action_Power();
			game.Run("wait 1.1");
			Assert.Equal((0, true, true, false), (ExtraPower.data.WindPower1, ai[0].Dead, ai[1].Dead, ai[2].Dead));
		}

		[Fact]
		public void The_grade_follows_the_share_of_the_room_s_pieces_that_moved()
		{
			using Game game = Room();
			Transform level1 = Room1Object.Instance.Level1.transform;
			string[] grades = { "E", "D", "C", "C+", "B+", "A+" };
			for (int moved = 0; moved < grades.Length; moved++)
			{
				// Each pass lifts one more Level1 piece by one unit: 0 moved gives E, 1 gives D,
				// up to 5 giving A+.
				if (moved > 0) level1.GetChild(moved - 1).localPosition += Vector3.up;
				UI.DestrotionImage();
				Assert.Equal(grades[moved], UI.Grade.GetComponentInChildren<TextMesh>().text);
			}
		}

		[Fact]
		public void A_score_below_the_best_leaves_the_best_as_it_was()
		{
			using Game game = Room();
			ExtraPower.data.Score = 500;
			UIScript.sc = 300;
			UI.ComeCaughtScreen();
			// 300 is shown as the score, while the best stays 500 in both the text and the data.
			Assert.Equal(("300", "500", 500L), (UI.MyScore.text, UI.HighScore.text, ExtraPower.data.Score));
		}

		[Fact]
		public void After_a_pause_the_clock_waits_a_full_second_before_its_next_tick()
		{
			using Game game = Room("2", 3);
			game.Run("wait 5.5");
			Assert.Equal(17, DrawLine.Instance.Seconds);
			// Two Stops pause and resume at once; the next tick must come a full second later, not
			// at the old second mark.
			UI.Action_Stop();
			UI.Action_Stop();
			game.Run("wait 0.9");
			Assert.Equal(17, DrawLine.Instance.Seconds);
			game.Run("wait 0.2");
			Assert.Equal(16, DrawLine.Instance.Seconds);
		}
	}
}
