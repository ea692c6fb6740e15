/*
 * Drives the Legacy scene's waypoint enemy and the editor-time room, table, size, button and
 * predictor tools through a Game session's text commands, then checks positions, animation states,
 * static flags and log output. Each test begins with Start, which zeroes the DrawLine, AI1Level
 * and Monster_AI statics that outlive a session and seeds Unity's random generator, so runs
 * repeat. Enemy and State look the enemy up again on every read rather than holding a reference.
 * Until and Arrive step one frame at a time up to a cap, so a stuck enemy fails the following
 * assertion instead of hanging the run.
 */
using System;
using System.Collections.Generic;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The waypoint enemy (Legacy scene), the editor tools, and the rules they rest on.</summary>
	public class LegacyTests
	{
		static Game Start(string scene, bool editor = false)
		{
			// These statics are shared by every session in the process, so a kill count, level
			// counter or pause flag left by an earlier test would change what this scene does.
			DrawLine.KilledEmeny = DrawLine.ZombieRequest = DrawLine.Level2Counter = DrawLine.lcounter = 0;
			// Attacked must start false, or the Until calls that wait for AI1Level.Attacked below
			// would return at once.
			DrawLine.Pause = DrawLine.hiteffecton = DrawLine.HelpShowing = DrawLine.KiledAllEnmey = AI1Level.Attacked = AI1Level.PauseMe = Monster_AI.Attacked = false;
			// Seed 7 fixes the Random draws, such as which taunt clip the enemy picks, from run to
			// run.
			UnityEngine.Random.InitState(7);
			return new Game { Session = Session.Start(scene, editor) };
		}
		/// <summary>
		/// The object named Enemy is looked up afresh on each access, so the property still follows
		/// the enemy after a ResetEnemy click.
		/// </summary>
		static AI1Level Enemy { get { return Session.Named("Enemy", true).GetComponent<AI1Level>(); } }
		static string State { get { return Enemy.Anim.CurrentState; } }
		/// <summary>
		/// Steps single frames until done holds or 3000 frames pass; at the cap it returns without
		/// failing, and the next assertion reports the problem.
		/// </summary>
		static void Until(Game game, Func<bool> done) { for (int i = 0; i < 3000 && !done(); i++) game.Run("frames 1"); }
		/// <summary>
		/// Both conditions are needed: herePos alone can already equal the index while walkon is
		/// still true.
		/// </summary>
		static void Arrive(Game game, int herePos) { Until(game, () => Enemy.herePos == herePos && !Enemy.walkon); }


		[Fact]
		public void The_enemy_waits_walks_its_waypoints_with_taunts_throws_at_3_and_5_and_attacks_at_the_end()
		{
			using Game game = Start("Legacy");
			// After 3.5 s the enemy is expected at its start point (-4, 1.5, 33), still active.
			game.Run("wait 3.5");
			Assert.Contains("Enemy active at (-4.0, 1.5, 33.0)", game.Run("find Enemy"));
			Arrive(game, 2);
			// The taunt at waypoint 2 is a random pick among four clips, so any of them is
			// accepted.
			Assert.Contains(Enemy.CurrentAnimationClip, new[] { "crazy1", "crazy3", "help left side", "help right side" });
			Arrive(game, 3);
			Assert.Equal("throw animation", State);
			game.Run("wait 1");
			// One second after the throw at waypoint 3, the enemy's shoes are hidden, ShoesImage
			// is shown and the sling ball is inactive.
			Assert.False(Enemy.Shoes.activeSelf);
			Assert.Contains("ShoesImage active", game.Run("find ShoesImage"));
			Assert.Contains("Sling/Ball inactive", game.Run("find Ball"));
			Arrive(game, 5);
			Assert.Equal("throw animation", State);
			// With the default path the attack comes at waypoint 6, facing back (180 degrees),
			// with the power popup up.
			Until(game, () => AI1Level.Attacked);
			Assert.Equal((6, "both hand attack"), (Enemy.herePos, State));
			Assert.Contains("Enemy active at (0.0, 1.5, 7.0) turned (0.0, 180.0, 0.0)", game.Run("find Enemy"));
			Assert.Contains("PowerPopup active", game.Run("find PowerPopup"));
		}

		[Fact]
		public void A_bat_on_the_enemy_costs_it_health()
		{
			using Game game = Start("Legacy");
			Arrive(game, 2);
			// UseBat arms the bat first; Down aims the press at the enemy's pivot, and any hit
			// must lower MyHealth below its starting 100.
			game.Run("click UseBat", RoomTests.Down(Enemy.transform.position), "up", "wait 1.5");
			Assert.True(Enemy.MyHealth < 100);
		}

		[Fact]
		public void A_head_shot_kills_the_enemy_its_death_counts_and_the_reset_button_starts_it_again()
		{
			using Game game = Start("Legacy");
			Arrive(game, 2);
			// A point 1.4 above the pivot is the head shot: one hit must kill, disable the sphere
			// collider, play death1 and raise the kill count to 1.
			game.Run(RoomTests.Down(Enemy.transform.position + Vector3.up * 1.4f), "up", "wait 1.5");
			Assert.True(Enemy.Dead && Enemy.MyHealth <= 0 && !Enemy.GetComponent<SphereCollider>().enabled);
			Assert.Equal(("death1", 1), (State, DrawLine.KilledEmeny));
			Assert.True(Enemy.DeadParticle.isPlaying);

			// ResetEnemy must bring back full health, the collider and the start point; the extra
			// 2 s then checks it walks again, z dropping below 33.
			game.Run("click ResetEnemy", "wait 2.5");
			Assert.False(Enemy.Dead);
			Assert.Equal(100, Enemy.MyHealth);
			Assert.True(Enemy.GetComponent<SphereCollider>().enabled);
			Assert.Contains("Enemy active at (-4.0, 1.5, 33.0)", game.Run("find Enemy"));
			game.Run("wait 2");
			Assert.True(Enemy.transform.position.z < 33f);
		}

		[Fact]
		public void The_path_s_length_decides_when_the_enemy_attacks_and_a_shock_kills_only_from_waypoint_5()
		{
			using Game game = Start("Legacy");
			// MyNo set to Two before the reset changes the path, so mypathlength is 5 and the
			// attack comes at waypoint 5 instead of 6.
			game.Run("set Enemy AI1Level MyNo Two", "click ResetEnemy");
			Arrive(game, 4);
			// A shock at waypoint 4, before the attack, leaves the enemy alive.
			game.Run("click Shock", "wait 1.2");
			Assert.False(Enemy.Dead);
			Until(game, () => AI1Level.Attacked);
			Assert.Equal((5, 5), (Enemy.herePos, Enemy.mypathlength));
			Assert.Contains("Enemy active at (0.0, 1.5, 7.0)", game.Run("find Enemy"));

			// The same shock once the enemy is attacking kills it, counts one kill and clears
			// Attacked.
			game.Run("click Shock", "wait 1.2");
			Assert.True(Enemy.Dead);
			Assert.Equal((0, 1), (Enemy.MyHealth, DrawLine.KilledEmeny));
			Assert.False(AI1Level.Attacked);
			game.Run("click ResetEnemy", "wait 6");
			Assert.True(Enemy.transform.position.z < 33f);
		}

		[Fact]
		public void The_room_s_inspector_toggles_show_the_arrangements_and_all_pieces()
		{
			using Game game = Start("3", true);
			// Each toggle is picked up in the next frame: AllOff hides desk and chair, Arrangment2
			// shows the desk but not Table_1, and AllOne shows every piece.
			game.Run("set Room Room2Object AllOff true", "frames 1");
			Assert.Contains("DeskTable inactive", game.Run("find DeskTable"));
			Assert.Contains("Chair_1 inactive", game.Run("find Chair_1"));
			game.Run("set Room Room2Object Arrangment2 true", "frames 1");
			Assert.Contains("DeskTable active", game.Run("find DeskTable"));
			Assert.Contains("Table_1 inactive", game.Run("find Table_1"));
			game.Run("set Room Room2Object AllOne true", "frames 1");
			Assert.Contains("Table_1 active", game.Run("find Table_1"));
			Assert.Contains("Box active", game.Run("find Box"));
		}

		[Fact]
		public void Saved_poses_come_back_on_reset_in_both_rooms_and_for_a_table()
		{
			// The same save and reset steps run in both rooms; only the room component differs,
			// Room2Object in scene 3 and Room1Object in Legacy.
			foreach (string scene in new[] { "Legacy", "3" })
			{
				using Game game = Start(scene, true);
				string room = scene == "3" ? "Room2Object" : "Room1Object";
				// savepos records the pose at local (1, 0.5, 10); the table is then moved and
				// turned, and Reset must bring back both position and zero rotation.
				game.Run("set Table_1 Transform localPosition (1,0.5,10)", "set Room " + room + " savepos true", "frames 1");
				game.Run("set Table_1 Transform localPosition (5,3,5)", "set Table_1 Transform eulerAngles (0,90,0)", "set Room " + room + " Reset true", "frames 1");
				Assert.Contains("Table_1 active at (1.0, 0.5, 10.0) turned (0.0, 0.0, 0.0)", game.Run("find Table_1"));
			}
			using Game legacy = Start("Legacy", true);
			// ResetMe with nothing saved puts Top at (-3, 1.1, 27). DeskTable sits at (-3, 0, 27),
			// so after Saveme at local (1, 1, 1) a reset gives (-2, 1, 28).
			legacy.Run("set Top Transform localPosition (0,3,0)", "set DeskTable Table ResetMe true", "frames 1");
			Assert.Contains("DeskTable/Top active at (-3.0, 1.1, 27.0)", legacy.Run("find Top"));
			legacy.Run("set Top Transform localPosition (1,1,1)", "set DeskTable Table Saveme true", "frames 1");
			legacy.Run("set Top Transform localPosition (0,3,0)", "set DeskTable Table ResetMe true", "frames 1");
			Assert.Contains("DeskTable/Top active at (-2.0, 1.0, 28.0)", legacy.Run("find Top"));
			// ResetMe also puts the DeskTable root back, not only its Top.
			legacy.Run("set DeskTable Transform localPosition (0,0,5)", "set DeskTable Table ResetMe true", "frames 1");
			Assert.Contains("DeskTable active at (-3.0, 0.0, 27.0)", legacy.Run("find DeskTable"));
		}

		[Fact]
		public void Size_fits_the_camera_buttons_size_and_anchor_on_the_mac_editor_and_the_predictor_hits_its_target()
		{
			using (Game home = Start("1", true))
			{
				// The background's scale is set to 1 first, so the expected (17.8, 10, 1) can only
				// come from Size fitting it to the camera.
				home.Run("wait 1", "set Background Transform localScale (1,1,1)", "set Background Size Set true", "frames 1");
				Assert.Contains("scale (17.8, 10.0, 1.0)", home.Run("find Background"));
			}

			using Game game = Start("Legacy", true);
			List<string> log = new List<string>();
			// Debug.Logged is a static event; the handler is removed in finally so later tests
			// don't keep filling this list.
			Debug.Logged += log.Add;
			try
			{
				// The platform is static state: the editor platform is set for the button layout
				// and put back to Android in finally.
				Application.platform = RuntimePlatform.OSXEditor;
				game.Run("set Shock ButtonDX horizontalAnchor Left", "frames 1", "click Shock", "wait 0.5");
				Assert.Contains("_Child active at (193.5, 7.0, 9.0) turned (0.0, 0.0, 0.0) scale (2.0, 1.0, 1.0)", game.Run("find Shock/_Child"));
				BoxCollider box = Session.Named("Shock", false).GetComponent<BoxCollider>();
				// With a left anchor the 2-wide box has its center at x 1, half its width, so it
				// reaches out from the anchor; a down anchor moves center y to 0.5, half its
				// height.
				Assert.Equal((new Vector3(1f, 0f, 0f), new Vector3(2f, 1f, 0.01f)), (box.center, box.size));
				game.Run("set Shock ButtonDX verticalAnchor Down", "frames 1");
				Assert.Equal(new Vector3(1f, 0.5f, 0f), box.center);

				game.Run("set Predict EditorPridict Calculate true", "set Predict EditorPridict setTime true", "frames 1");
				EditorPridict p = Session.Named("Predict", false).GetComponent<EditorPridict>();
				// Expected landing point from the projectile formula p0 + v·t + ½·g·t²; ENDPOINT
				// must lie within 1e-4 of it.
				Vector3 at = p.transform.position + p.velocityX * p.time + Physics.gravity * (0.5f * p.time * p.time);
				Assert.True(Vector3.Distance(p.ENDPOINT.position, at) < 1e-4f);
				Assert.Matches(@"^ans1: -[0-9.]+ ans2:  1$", log.Find(l => l.StartsWith("ans1")));
			}
			finally
			{
				Debug.Logged -= log.Add;
				Application.platform = RuntimePlatform.Android;
			}
		}
	}
}
