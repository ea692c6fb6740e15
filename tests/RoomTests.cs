/*
 * Drives the room scenes through text commands, pressing, moving and releasing in the sling area,
 * clicking power buttons and waiting, then checks balls, scores, zombies, doors and pieces. Room
 * puts the DrawLine, UIScript and ExtraPower statics at a known stage and counts before building
 * the Game, and seeds Random, so each test starts alike; ScreenTests and LegacyTests reuse Room
 * and Down. Down turns a world target into the screen point to press, and Lead predicts where a
 * walking zombie will be when a ball gets there. Shoot joins them into one press, release and
 * wait.
 */
using System.Globalization;
using System.Linq;
using PRIDALIN;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The sling, scoring, waves, doors, shoes and powers in the rooms, driven by the player's commands, and the rules they rest on.</summary>
	public class RoomTests
	{
		/// <summary>A room as the player starts it, at the stage after stagesDone, with the game's
		/// lasting statics as a fresh start leaves them.</summary>
		internal static Game Room(string scene, int stagesDone = 0)
		{
			// All three counters take stagesDone, and lcounter its remainder by 4: stagesDone 3
			// gives lcounter 3, stagesDone 4 gives 0.
			DrawLine.Level1Counter = DrawLine.Level2Counter = DrawLine.Level3Counter = stagesDone;
			DrawLine.lcounter = stagesDone % 4;
			DrawLine.KilledEmeny = 0;
			DrawLine.Pause = DrawLine.hiteffecton = DrawLine.HelpShowing = DrawLine.FullDestrotionLevel = Monster_AI.Attacked = false;
			UIScript.sc = UIScript.Current_Coin = UIScript.Current_Coin2 = 0;
			// A test can leave input off (the share overlay test ends with it disabled), so it is
			// turned back on here.
			InputX.enabled = true;
			// Known power counts: one use each of bomb, bat and rocket leaves 1, 2 and 1.
			ExtraPower.data.Bomb = ExtraPower.data.Rocket = 2;
			ExtraPower.data.Bat = 3;
			ExtraPower.data.Coins = ExtraPower.data.CurrentSling = 0;
			UnityEngine.Random.InitState(7);
			return new Game(scene);
		}

		/// <summary>The press in the sling area that sends a shot through p: the pulled ball, the
		/// middle point and p in one line.</summary>
		internal static string Down(Vector3 p)
		{
			DrawLine dl = DrawLine.Instance;
			// m is the current sling's middle point and rest the ball's default position in world
			// space.
			Vector3 m = dl.MiddlePosition[dl.SlingNo].position, rest = dl.Ball.parent.TransformPoint(dl.BallDefaultpos);
			// The press point lies on the line from p through m, past m, at the rest depth. For
			// m.z 2, rest.z 1 and p.z 10 the factor is 1/8: (m−p).z is −8, times 1/8 gives −1, so
			// z is 1.
			Vector3 s = Camera.main.WorldToScreenPoint(m + (m - p) * ((m.z - rest.z) / (p.z - m.z)));
			// Invariant culture keeps a dot as the decimal mark whatever the machine's locale.
			return string.Format(CultureInfo.InvariantCulture, "down {0} {1}", s.x, s.y);
		}

		/// <summary>Where a walking zombie will be when a shot sent now (a ball flies at about 20) reaches it, up above its pivot.</summary>
		static Vector3 Lead(GameObject zombie, float up, float speed = 20f)
		{
			Monster_AI ai = zombie.GetComponent<Monster_AI>();
			Vector3 p = zombie.transform.position + Vector3.up * up, m = DrawLine.Instance.MiddlePosition[0].position;
			// Three passes refine the guess: each takes the flight time to the last guess and
			// moves the guess along the zombie's curves.
			for (int i = 0; i < 3; i++)
			{
				// Curve time moves ahead by _speed times the flight time (distance over speed)
				// plus 0.05.
				float t = ai.time + ai._speed * (Vector3.Distance(m, p) / speed + 0.05f);
				// The height stays at p.y; only x and z follow the curves.
				p = new Vector3(ai.CurveX.Evaluate(t), p.y, ai.CurveZ.Evaluate(t));
			}
			return p;
		}

		static string Shoot(Game game, Vector3 p, float wait = 2f) { return game.Run(Down(p), "up", "wait " + wait.ToString(CultureInfo.InvariantCulture)); }
		static GameObject Zombie(int i) { return ZombiesManagment.Instance.Zombie2[i]; }
		static GameObject Named(string name) { return Player.Session.Named(name, true); }

		[Fact]
		public void A_drag_in_the_sling_area_aims_and_the_release_fires_a_pooled_ball()
		{
			using Game game = Room("2");
			game.Run("wait 3.5");
			Vector3 floor = new Vector3(1f, 0f, 10f);
			// After moving away and back, the target marker must sit on the aimed floor point, and
			// the left band must end at the pouch.
			string aiming = game.Run(Down(floor), "move 700 150", Down(floor).Replace("down", "move"), "find Target", "frames 1");
			Assert.Contains("Target active at (1.0, 0.0, 10.0)", aiming);
			DrawLine dl = DrawLine.Instance;
			Assert.Equal(dl.Ball.Find("PouchL").position, dl.LeftLine.GetPosition(1));

			game.Run("up", "frames 2");
			GameObject ball = Named("Ball0");
			// The pool holds 20 balls: after one shot one is in use and 19 are free.
			Assert.Equal(new[] { ball }, CreateBall.Instance.InuseList);
			Assert.Equal(19, CreateBall.Instance.FreeList.Count);
			Assert.True(ball.activeSelf && ball.GetComponent<Rigidbody>().velocity.z > 10f);
			Assert.False(dl.TargetPosition.gameObject.activeSelf);
			game.Run("wait 1");
			// Within a second the floor shot lands at about y 0.
			Assert.Equal(0f, ball.transform.position.y, 0.2f);

			// A later shot that lands first goes back to the pool, and the earlier one stays in use.
			game.Run("wait 1.5", Down(new Vector3(0f, 8f, 34f)), "up", "frames 2", Down(new Vector3(1f, 0f, 6f)), "up", "wait 2.1");
			Assert.Equal(new[] { Named("Ball1") }, CreateBall.Instance.InuseList);
		}

		[Fact]
		public void A_ball_on_a_zombie_and_on_furniture_scores_and_the_counter_counts_up()
		{
			using Game game = Room("2");
			game.Run("wait 3.5");
			// A low hit at 0.5 on the first zombie is expected to score 50 while its health stays
			// 100.
			Shoot(game, Lead(Zombie(0), 0.5f));
			Assert.Equal(100, Zombie(0).GetComponent<Monster_AI>().MyHealth);
			Assert.Contains("UI Camera/Score: 000050", game.Run("texts"));

			GameObject table = Named("Table_1");
			// The table is kinematic until hit; the first hit frees it, brings the score to 100
			// and shows 2 particles.
			Assert.True(table.GetComponent<Rigidbody>().isKinematic);
			Shoot(game, table.transform.position + new Vector3(0.5f, 0.3f, -0.6f), 1.2f);
			Assert.False(table.GetComponent<Rigidbody>().isKinematic);
			Assert.Equal((100L, 2), (UIScript.sc, Named("Ball1").GetComponent<BallThrow>().part20.particleCount));
			Vector3 at = table.transform.position;
			// A second hit still pushes the table, by more than 0.1 in z, but scores nothing and
			// shows no particles.
			Shoot(game, at, 1.2f);
			Assert.True(table.transform.position.z > at.z + 0.1f);
			Assert.Equal((100L, 0), (UIScript.sc, Named("Ball2").GetComponent<BallThrow>().part20.particleCount));
			Assert.Contains("UI Camera/Score: 000100", game.Run("texts"));
		}

		[Fact]
		public void A_wave_s_last_kill_gives_its_coins_and_the_next_stage_follows()
		{
			using Game game = Room("2");
			game.Run("wait 5");
			// Three head shots end the wave; a second later the coin screen shows 12 coins and the
			// sling is hidden.
			for (int i = 0; i < 3; i++) Shoot(game, Lead(Zombie(i), 1.4f));
			Assert.True(Enumerable.Range(0, 3).All(i => Zombie(i).GetComponent<Monster_AI>().Dead));
			string done = game.Run("wait 1", "texts");
			Assert.Contains("GetCoinScreen/NoOfCoins: 12", done);
			Assert.Contains("UI Camera/LocalCoins: 12", done);
			Assert.Contains("Sling/Ball inactive", game.Run("find Ball"));

			// The old array is kept so the new wave can be checked to use new zombie objects.
			GameObject[] first = ZombiesManagment.Instance.Zombie2;
			game.Run("wait 11");
			// After 11 s the next stage has begun: Level1Counter is 2, with three new zombies and
			// the sling back.
			Assert.Equal(2, DrawLine.Level1Counter);
			Assert.Equal(3, ZombiesManagment.Instance.Zombie2.Length);
			Assert.DoesNotContain(first[0], ZombiesManagment.Instance.Zombie2);
			Assert.Contains("Sling/Ball active", game.Run("find Ball"));
			game.Run("wait 3");
			Assert.True(Zombie(0).transform.position.z < 34f);
		}

		[Fact]
		public void Zombies_open_the_doors_and_room_3_s_stair_zombie_joins_its_path_below()
		{
			using Game game = Room("4");
			// SpeedClose 2 is set before the doors act; at 3.5 s Door1's leaf is open at 90 and
			// Door2's is closed.
			game.Run("set Door1 Door SpeedClose 2", "wait 3.5");
			Assert.Contains("turned (0.0, 90.0, 0.0)", game.Run("find Door1/Leaf"));
			Assert.Contains("turned (0.0, 0.0, 0.0)", game.Run("find Door2/Leaf"));
			GameObject stair = Zombie(2);
			game.Run("wait 3");
			Assert.Contains("turned (0.0, 0.0, 0.0)", game.Run("find Door1/Leaf"));
			// The stair zombie is still on the upper floor, above y 5 and beyond z 27, while Door1
			// is already closed again.
			Assert.True(stair.transform.position.y > 5f && stair.transform.position.z > 27f);
			game.Run("wait 6");
			Monster_AI ai = stair.GetComponent<Monster_AI>();
			// Once below, it stands at y 1.521878, early on its curves, and its x and z match the
			// curves exactly.
			Assert.Equal(1.521878f, stair.transform.position.y, 3);
			Assert.True(ai.time > 0f && ai.time < 0.2f);
			Assert.Equal(new Vector3(ai.CurveX.Evaluate(ai.time), 1.521878f, ai.CurveZ.Evaluate(ai.time)), stair.transform.position);
		}

		[Fact]
		public void A_thrown_shoe_hides_the_sling_until_a_tap()
		{
			using Game game = Room("2");
			// Runs at most 60 steps of 15 frames until a shoe hits.
			for (int i = 0; i < 60 && !DrawLine.hiteffecton; i++) game.Run("frames 15");
			Assert.Contains("ShoesImage active", game.Run("frames 2", "find ShoesImage"));
			Assert.Contains("Sling/Ball inactive", game.Run("find Ball"));
			Assert.Contains(ZombiesManagment.Instance.Zombie2, z => z.GetComponent<Monster_AI>().bootThrow && !z.GetComponent<Monster_AI>().Shoes.activeSelf);
			// A tap anywhere on screen brings the sling back.
			game.Run("down 300 500", "up", "wait 0.1");
			Assert.Contains("ShoesImage inactive", game.Run("find ShoesImage"));
			Assert.Contains("Sling/Ball active", game.Run("find Ball"));
		}

		[Fact]
		public void Power_buttons_spend_their_counts_and_fire_one_off_shots_that_kill()
		{
			using Game game = Room("2");
			game.Run("wait 4");
			foreach (string power in new[] { "Bomb", "Bat", "Rocket" })
			{
				// A click spends one use at once: Bomb and Rocket drop to 1, Bat to 2.
				string counts = game.Run("click Use" + power, "texts");
				Assert.Contains(power + "Counter: " + (power == "Bat" ? 2 : 1), counts);
				// The bat shot is led at speed 70 onto the first zombie; bomb and rocket fire at
				// the floor.
				game.Run(Down(power == "Bat" ? Lead(Zombie(0), 0.5f, 70f) : new Vector3(0f, 0f, 12f)), "up", "wait 0.1");
				Assert.Contains(power + "(Clone) active", game.Run("find " + power + "(Clone)"));
				// Each clone must be gone within 2 s, and no pooled ball is left in use.
				Assert.Contains("no object " + power + "(Clone)", game.Run("wait 2", "find " + power + "(Clone)"));
			}
			Assert.Equal((1, 2, 1), (ExtraPower.data.Bomb, ExtraPower.data.Bat, ExtraPower.data.Rocket));
			Assert.True(Zombie(0).GetComponent<Monster_AI>().Dead);
			Assert.Empty(CreateBall.Instance.InuseList);
		}

		[Fact]
		public void A_hit_bonus_pickup_adds_to_its_count()
		{
			using Game game = Room("2", 4);
			game.Run("wait 3.5");
			PowerHit pickup = Object.FindObjectOfType<PowerHit>();
			// The tag names the ExtraPower.Data field: Candyp maps to Coins, and any other tag
			// loses its last letter, so a tag Bombp would name Bomb.
			string power = pickup.tag == "Candyp" ? "Coins" : pickup.tag.Substring(0, pickup.tag.Length - 1);
			int Count() { return (int)typeof(ExtraPower.Data).GetField(power).GetValue(ExtraPower.data); }
			int before = Count();
			Shoot(game, pickup.transform.position, 1f);
			Assert.Equal(before + 1, Count());
			// A destroyed object compares as false through Unity's bool conversion.
			Assert.False(pickup);
		}

		[Fact]
		public void Wave_sizes_follow_the_stage_and_every_fourth_is_the_demolition()
		{
			using Game game = Room("2");
			// sizes[stage − 1] is the wave size; every fourth stage has 0 zombies and is the
			// demolition round.
			int[] sizes = { 3, 3, 3, 0, 5, 5, 5, 0, 6, 6, 6, 0, 10 };
			for (int stage = 2; stage <= sizes.Length; stage++)
			{
				// The flag is cleared before each build, so buildLevel has to set it again for
				// each fourth stage.
				DrawLine.FullDestrotionLevel = false;
				// Each call moves on by one stage from stage 1, so the loop starts at 2.
				DrawLine.Instance.buildLevel();
				Assert.Equal((stage, sizes[stage - 1], stage % 4 == 0), (DrawLine.Level1Counter, ZombiesManagment.Instance.Zombie2.Length, DrawLine.FullDestrotionLevel));
			}
		}

		[Fact]
		public void Body_hits_take_50_a_shield_drops_below_70_and_a_head_shot_kills()
		{
			using Game game = Room("2");
			game.Run("wait 5");
			Monster_AI first = Zombie(0).GetComponent<Monster_AI>();
			Shoot(game, Lead(Zombie(0), 1.4f));
			// One head shot takes the first zombie from full health to 0, counts the kill and
			// scores 100.
			Assert.True(first.Dead && first.MyHealth == 0);
			Assert.Equal((1, 100L), (DrawLine.KilledEmeny, UIScript.sc));

			GameObject z = Zombie(1);
			Monster_AI ai = z.GetComponent<Monster_AI>();
			GameObject shield = ai.Shiled;
			// The shielded zombie starts at 150. Shots 0.3 to its left at height 0.7 hit the
			// shield: the first takes 150 to 100, the second takes 100 to 50 and frees the shield.
			Assert.Equal((150, true), (ai.MyHealth, shield.activeSelf));
			Shoot(game, Lead(z, 0.7f) + z.transform.right * -0.3f);
			Assert.Equal((100, true), (ai.MyHealth, shield.transform.parent == z.transform));
			Shoot(game, Lead(z, 0.7f) + z.transform.right * -0.3f);
			Assert.Equal((50, false, false), (ai.MyHealth, shield.transform.parent == z.transform, shield.GetComponent<Rigidbody>().isKinematic));
			// The loose shield gets a SelfDestroy and is gone 2.5 s later; the zombie lives and
			// the score is 200.
			Assert.NotNull(shield.GetComponent<SelfDestroy>());
			Assert.Equal((false, 200L), (ai.Dead, UIScript.sc));
			game.Run("wait 2.5");
			Assert.False(shield);
		}

		[Fact]
		public void A_box_vanishes_at_its_third_hit_and_the_crack_moves_there()
		{
			using Game game = Room("2");
			game.Run("wait 3.5");
			GameObject box = Named("Box");
			for (int hit = 1; hit <= 3; hit++)
			{
				Assert.True(box.activeSelf);
				Shoot(game, box.transform.position, 1.5f);
				// hitme counts the hits; at the third the box goes inactive and WoodCrack moves to
				// its position.
				Assert.Equal(hit, box.GetComponent<ObjectDeactive>().hitme);
			}
			Assert.False(box.activeSelf);
			Assert.Equal(box.transform.position, Named("WoodCrack").transform.position);
		}

		[Fact]
		public void A_pooled_ball_goes_back_to_the_pool_after_its_hit_and_the_next_shot_takes_the_next()
		{
			using Game game = Room("2");
			game.Run("wait 3.5");
			Shoot(game, new Vector3(-2f, 0f, 8f), 0.5f);
			GameObject ball = Named("Ball0");
			// Half a second after hitting the floor the ball is hidden but still in use; 1.6 s
			// later it is back in the pool, inactive and kinematic.
			Assert.False(ball.GetComponent<Renderer>().enabled);
			game.Run("wait 1.6");
			Assert.Empty(CreateBall.Instance.InuseList);
			// The freed ball goes to the end of the free list, so the next shot takes Ball1 rather
			// than Ball0.
			Assert.Equal(ball, CreateBall.Instance.FreeList.Last());
			Assert.True(!ball.activeSelf && ball.GetComponent<Rigidbody>().isKinematic);
			game.Run(Down(new Vector3(2f, 0f, 8f)), "up", "frames 2");
			Assert.Equal(new[] { Named("Ball1") }, CreateBall.Instance.InuseList);
		}

		[Fact]
		public void A_bomb_pushes_the_room_s_pieces_within_7_units_and_no_further()
		{
			using Game game = Room("2");
			game.Run("wait 4", "click UseBomb");
			Rigidbody chair = Named("Chair_1").GetComponent<Rigidbody>(), box = Named("Box").GetComponent<Rigidbody>();
			Vector3 chairAt = chair.position, boxAt = box.position;
			Shoot(game, new Vector3(0f, 0f, 9f), 0.3f);
			// The chair lies within 7 of the blast point and the box beyond 7; only the chair may
			// move.
			Assert.True(Vector3.Distance(chairAt, new Vector3(0f, 0f, 9f)) < 7f && Vector3.Distance(boxAt, new Vector3(0f, 0f, 9f)) > 7f);
			Assert.True(chair.velocity.z > 0.3f);
			Assert.Equal(Vector3.zero, box.velocity);
			Assert.True(Vector3.Distance(boxAt, box.position) < 0.01f);
		}
	}
}
