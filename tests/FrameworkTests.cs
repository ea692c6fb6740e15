/*
 * Tests drive tweens and clicks through the simulated engine. Each test builds a Game, which
 * resets the engine, then advances simulated time with Engine.Run or types commands through a
 * Session. It then checks where transforms end up, or which Action_ methods a screen's
 * ProcessInput called.
 */
using PRIDALIN;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The framework rules the jobs rest on: Animation2D's tweens and ButtonXExtension's clicks.</summary>
	public class FrameworkTests
	{
		static PRIDALINAnimationCurve Linear()
		{
			return new PRIDALINAnimationCurve { curve = AnimationCurve.Linear(0f, 0f, 1f, 1f) };
		}

		[Fact]
		public void An_animation_waits_its_delay_moves_only_the_masked_axes_and_ends_on_the_target()
		{
			using Game game = new Game();
			Transform t = new GameObject("Shoe").transform;
			t.position = new Vector3(0f, 5f, 0f);
			// With a 0.5 s delay and a 1 s linear tween, the runs below add up: 0.45 s is still
			// inside the delay, 1.0 s is halfway, so x is near 5 and the range allows for 1/60 s
			// frames, and 1.6 s is past the 1.5 s end, so x and z reach the target and y, masked
			// out, stays 5.
			Animation2D.DoAnimate(t, new Vector3(10f, 100f, 20f), Animation2D.AnimationMode.Position, false, 0.5f, Linear(), 1f, new Vector3(1f, 0f, 1f));

			Engine.Run(0.45f);
			Assert.Equal(new Vector3(0f, 5f, 0f), t.position);
			Engine.Run(0.55f);
			Assert.InRange(t.position.x, 4.5f, 5.5f);
			Assert.Equal(5f, t.position.y);
			Engine.Run(0.6f);
			Assert.Equal(new Vector3(10f, 5f, 20f), t.position);
			Assert.Null(t.GetComponent<Animation2D>());
		}

		[Fact]
		public void Stopping_all_animations_leaves_the_transform_where_it_is()
		{
			using Game game = new Game();
			Transform door = new GameObject("Door").transform;
			// There is no delay, so after 0.5 s of a 1 s linear turn to 90 the angle is near 45.
			// The test then checks that a further second leaves it unchanged.
			Animation2D.DoAnimate(door, new Vector3(0f, 90f, 0f), Animation2D.AnimationMode.LocalEulerAngles, true, 0f, Linear(), 1f);
			Engine.Run(0.5f);
			Animation2D.StopAndRemoveAllAnimations(door);
			float angle = door.localEulerAngles.y;
			Engine.Run(1f);
			Assert.InRange(angle, 30f, 60f);
			Assert.Equal(angle, door.localEulerAngles.y);
		}

		/// <summary>
		/// Inside this test class, this nested class hides UnityEngine.Screen. Its Action_ methods
		/// record each call, so the test can read back which collider clicks reached them.
		/// </summary>
		class Screen : MonoBehaviour
		{
			public Camera cam;
			public string got = "";
			void Update() { this.ProcessInput(cam); }
			void Action_Coin(int pack) { got += "Coin " + pack + ";"; }
			void Action_Stop() { got += "Stop;"; }
		}

		[Fact]
		public void A_click_on_a_named_collider_calls_its_action_with_the_number_the_name_ends_in()
		{
			using Game game = new Game();
			Screen screen = null;
			Engine.Loading(() =>
			{
				Camera cam = new GameObject("UICamera").AddComponent<Camera>();
				cam.orthographic = true;
				cam.transform.position = new Vector3(0f, 0f, -10f);
				new GameObject("Coin_2").AddComponent<BoxCollider>().transform.position = new Vector3(-3f, 0f, 0f);
				new GameObject("Stop").AddComponent<BoxCollider>().transform.position = new Vector3(3f, 0f, 0f);
				screen = new GameObject("Menu").AddComponent<Screen>();
				screen.cam = cam;
			});
			game.Session = new Player.Session();
			// The scene is built in the callback given to Engine.Loading, not by starting a scene
			// number, so the Game gets a bare Session to type into. The press, move and release
			// after the two clicks must add nothing to got.
			game.Run("click Coin_2", "click Stop", "down 100 360", "move 1000 360", "up");
			Assert.Equal("Coin 2;Stop;", screen.got);

			InputX.enabled = false;
			game.Run("click Stop");
			InputX.enabled = true;
			Assert.Equal("Coin 2;Stop;", screen.got);
		}
	}
}
