/*
 * Drives the Widgets scene through scripted input (down, move, up, click, wait, key) and checks
 * the button, layout, scroll list, camera zoom and action widgets. Each test subscribes its own
 * log in the constructor. Dispose restores the screen size, UIX orientation and input switch,
 * which are static and would otherwise leak into the next test. Screen size must be set before the
 * Game is created, because the layout reads it when the scene starts.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using OBTATIA;
using PRIDALIN;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The widgets through the Widgets scene, then the rules they rest on.</summary>
	public class WidgetTests : IDisposable
	{
		/// <summary>
		/// The list's x positions at its start and end, as the assertions use them.
		/// </summary>
		const float Start = -3.405421f, End = -6.6f;
		readonly List<string> log = new List<string>();

		public WidgetTests() { Debug.Logged += log.Add; }

		public void Dispose()
		{
			Debug.Logged -= log.Add;
			SetScreen(1280, 720);
			UIX._oriantation = 1;
			InputX.enabled = true;
		}

		/// <summary>The device's screen; UIX keeps the aspect it first reads, so that is cleared too.</summary>
		static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
			// Looked up by name, so renaming the field makes GetField return null and this line
			// throws.
			typeof(UIX).GetField("_aspectRatio", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
		}

		static Transform Find(string name) { return GameObject.Find(name).transform; }

		[Fact]
		public void A_pressed_button_grows_shrinks_when_released_or_left_and_fires_on_down_or_click()
		{
			using Game game = new Game("Widgets");
			Transform child = Find("Zoom/_Child");
			// The press at (84, 612) lands on Zoom: its child grows from 2 to 2.4 and the press
			// already moves the camera.
			game.Run("down 84 612", "wait 0.3");
			Assert.Equal(2.4f, child.localScale.x, 3);
			Assert.True(Find("GameCamera").position != new Vector3(100f, 0f, -10f));
			game.Run("up", "wait 0.3");
			Assert.Equal(2f, child.localScale.x, 3);
			// Dragging off the button before release restores the scale without a click.
			game.Run("down 84 612", "wait 0.3", "move 640 700", "wait 0.3", "up");
			Assert.Equal(2f, child.localScale.x, 3);

			game.Run("click Shot", "click Unlock");
			Assert.Contains("Screenshot 1280x720", log);
			Assert.False(GameObject.Find("ScrollView").GetComponent<PRIDALINScrollView>().ScrollLocks[6].activeSelf);
		}

		[Theory]
		[InlineData(1280, 720, -8.72f, 1f)]
		[InlineData(1280, 1024, -6.08f, 0.9375f)]
		public void Buttons_and_title_move_and_scale_by_the_screen_aspect_against_4_to_3(int width, int height, float left, float scale)
		{
			SetScreen(width, height);
			using Game game = new Game("Widgets");
			// Unlock mirrors Zoom across the centre. For 1280x1024 the aspect 1.25 against 4/3
			// gives 1.25 ÷ 1.3333 = 0.9375; for 16:9 the expected scale stays 1.
			Assert.Equal(left, Find("Zoom").position.x, 2);
			Assert.Equal(-left, Find("Unlock").position.x, 2);
			Assert.Equal(left, Find("Title").position.x, 2);
			Assert.Equal(scale, Find("Zoom").localScale.x, 4);
			Assert.Equal(scale, Find("Title").localScale.x, 4);
			game.Run("click Shot");
			Assert.Contains("Screenshot " + width + "x" + height, log);
		}

		[Fact]
		public void The_list_slides_in_scrolls_within_its_limits_bounces_and_reports_a_tapped_level()
		{
			using Game game = new Game("Widgets");
			Transform all = Find("AllElements");
			// Dragging right from the start overshoots and settles back at Start.
			game.Run("down 800 180", "move 600 180", "up", "wait 1");
			Assert.Equal(Start, all.localPosition.x, 2);

			game.Run("down 800 180", "move 700 180", "frames 5");
			Assert.InRange(all.localPosition.x, -5f, -3.5f);
			game.Run("move 500 180", "move 300 180", "up", "wait 2");
			Assert.Equal(End, all.localPosition.x, 2);

			// Only "Level 3" and, once Unlock is clicked, "Level 6" are logged; the tap at (794,
			// 180) logs no level.
			game.Run("click ScrollElement_3", "down 794 180", "up", "click Unlock", "click ScrollElement_6");
			Assert.Equal(new[] { "Level 3", "Level 6" }, log.FindAll(l => l.StartsWith("Level")));

			game.Run("click ToStart", "wait 2");
			Assert.Equal(Start, all.localPosition.x, 2);
			game.Run("click ToEnd", "wait 2");
			Assert.Equal(End, all.localPosition.x, 2);
			// The tour runs to the end, stays near it and returns to Start after 2.5 more seconds.
			game.Run("click ToStart", "wait 2", "click Tour", "wait 2");
			Assert.InRange(all.localPosition.x, End, -6.5f);
			game.Run("wait 2.5");
			Assert.Equal(Start, all.localPosition.x, 2);

			// In BOX mode with endOfScrollX 3, scrolling to the end moves the list along y to 3.
			game.Run("set ScrollView PRIDALINScrollView currentScrollViewType BOX", "set ScrollView PRIDALINScrollView endOfScrollX 3", "click ToEnd", "wait 2");
			Assert.Equal(3f, all.localPosition.y, 2);
		}

		[Fact]
		public void Zoom_moves_the_game_camera_to_its_target_and_stops_where_it_is()
		{
			using Game game = new Game("Widgets");
			Camera cam = Camera.main;
			// Stopping after half a second leaves the camera partway, between sizes 3.5 and 4 and
			// near x 101.
			game.Run("click Zoom", "wait 0.5", "click StopZoom", "wait 1");
			Assert.InRange(cam.orthographicSize, 3.5f, 4f);
			Assert.InRange(cam.transform.position.x, 100.8f, 101.2f);
			// A full zoom ends at size 2.5 with Target at the centre of the 1280x720 screen.
			Assert.Contains("screen (640, 360)", game.Run("click Zoom", "wait 1.1", "find Target"));
			Assert.Equal(2.5f, cam.orthographicSize);
		}

		[Fact]
		public void Only_the_first_action_set_fires_and_a_press_while_input_is_off_is_ignored()
		{
			using Game game = new Game("Widgets");
			ButtonDX shot = GameObject.Find("Shot").GetComponent<ButtonDX>();
			string got = "";
			shot.SetAction((string s) => got += s);
			shot.SetAction((int i) => got += i);
			shot.SetAction(() => got += "A");
			// With all three set, the first fire adds "A"; after the Action is cleared, the int
			// action fires with 0, giving "A0".
			shot.FireEvent();
			shot.SetAction((Action)null);
			shot.FireEvent();
			Assert.Equal("A0", got);

			InputX.enabled = false;
			// The press while input is off is dropped, so releasing it later neither scales the
			// button nor moves the camera.
			game.Run("down 84 612", "wait 0.3");
			InputX.enabled = true;
			game.Run("up", "wait 0.3");
			Assert.Equal(2f, Find("Zoom/_Child").localScale.x);
			Assert.Equal(new Vector3(100f, 0f, -10f), Find("GameCamera").position);
		}

		[Fact]
		public void A_drag_across_the_list_or_from_outside_it_does_not_scroll()
		{
			using Game game = new Game("Widgets");
			Transform all = Find("AllElements");
			// The first drag runs mostly vertically and the second starts at y 300; neither moves
			// the list from Start.
			game.Run("wait 1", "down 800 180", "move 790 230", "up", "down 800 300", "move 800 250", "move 600 180", "up", "wait 1");
			Assert.Equal(Start, all.localPosition.x, 2);
		}

		[Fact]
		public void A_portrait_screen_uses_the_3_to_4_ideal()
		{
			SetScreen(720, 1280);
			using Game game = new Game("Widgets");
			Assert.False(UIX.isLandScape);
			Assert.Equal(0.75f, Find("Zoom").localScale.x, 4);
		}

		[Fact]
		public void Creating_a_list_or_foreground_colliders_with_another_key_is_refused()
		{
			using Game game = new Game("Widgets");
			PRIDALINScrollView.CreateScrollView("another key");
			PRIDALINScrollView scroll = GameObject.Find("ScrollView").GetComponent<PRIDALINScrollView>();
			scroll.AddForeGroundColliders("another key");
			// Both calls with the wrong key only log errors: ForeGround gets no collider and one
			// scroll view remains.
			Assert.Equal(new[] { "Error: You are not allowed to use CreateScrollView", "Error: You are not allowed to use AddForeGroundColliders" }, log);
			Assert.Null(Find("ForeGround").GetComponent<Collider>());
			Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(PRIDALINScrollView)));
		}
	}
}
