using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// Buttons that are plain colliders named after their action. A screen's script calls
	/// ProcessInput every frame with its UI camera, and a click on a collider calls
	/// Action_&lt;name&gt; on that script: "Stop" calls Action_Stop(), "Power_Close" calls
	/// Action_Power_Close(), and a name ending in _N, such as "Coin_2", calls Action_Coin(2).
	/// </summary>
	public static class ButtonXExtension
	{
		class PressState
		{
			public MonoBehaviour receiver;
			public Camera cam;
			public Collider pressed;
			public int lastFrame = -1;
		}

		/// <summary>
		/// The collider pressed and not yet released, for each receiver and camera.
		/// </summary>
		static List<PressState> states = new List<PressState>();

		/// <summary>
		/// A click is the pointer's button going down and then up over the same collider, seen
		/// through cam (within its far plane and culling mask) and read through InputX, so it
		/// counts nothing while InputX is disabled. The message goes to receiver whatever its
		/// access level; a collider with no matching Action_ method is ignored. Calls for the same
		/// receiver and camera in one frame are handled once.
		/// </summary>
		public static void ProcessInput(this MonoBehaviour receiver, Camera cam)
		{
			if (receiver == null || cam == null)
				return;

			PressState state = states.Find(s => s.receiver == receiver && s.cam == cam);
			if (state == null)
			{
				ForgetDestroyed();
				state = new PressState();
				state.receiver = receiver;
				state.cam = cam;
				states.Add(state);
			}
			if (state.lastFrame == Time.frameCount)
				return;
			state.lastFrame = Time.frameCount;

			if (InputX.GetMouseButtonDown(0))
				state.pressed = ColliderUnderPointer(cam);

			if (InputX.GetMouseButtonUp(0))
			{
				Collider pressed = state.pressed;
				state.pressed = null;
				if (pressed != null && ColliderUnderPointer(cam) == pressed)
					SendAction(receiver, pressed.gameObject.name);
			}
		}

		/// <summary>
		/// Drops the entries of receivers or cameras destroyed since, such as a loaded level's.
		/// </summary>
		static void ForgetDestroyed()
		{
			states.RemoveAll(s => s.receiver == null || s.cam == null);
		}

		static Collider ColliderUnderPointer(Camera cam)
		{
			Ray ray = cam.ScreenPointToRay(InputX.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, cam.farClipPlane, cam.cullingMask))
				return hit.collider;
			return null;
		}

		static void SendAction(MonoBehaviour receiver, string buttonName)
		{
			int separator = buttonName.LastIndexOf('_');
			int number;
			if (separator > 0 && int.TryParse(buttonName.Substring(separator + 1), NumberStyles.None, CultureInfo.InvariantCulture, out number))
				receiver.SendMessage("Action_" + buttonName.Substring(0, separator), number, SendMessageOptions.DontRequireReceiver);
			else
				receiver.SendMessage("Action_" + buttonName, SendMessageOptions.DontRequireReceiver);
		}
	}
}
