using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// The game's input, forwarded to UnityEngine.Input, with one switch for all of it. Overlays
	/// and transitions (PRIDALINHud, UIScript's OnOffInput, DrawLine's stage change, the Facebook
	/// overlay) turn enabled off so that nothing behind them reacts.
	/// </summary>
	public static class InputX
	{
		/// <summary>
		/// While false, no key and no mouse button reads as down, held or released. The pointer
		/// position is still reported: every caller that acts on it checks a button first, and
		/// the rect tests that read it alone (DrawLine's control area) only reset a pose.
		/// </summary>
		public static bool enabled = true;

		public static Vector3 mousePosition
		{
			get
			{
				return Input.mousePosition;
			}
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return enabled && Input.GetKeyDown(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return enabled && Input.GetKeyUp(key);
		}

		public static bool GetMouseButton(int button)
		{
			return enabled && Input.GetMouseButton(button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return enabled && Input.GetMouseButtonDown(button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return enabled && Input.GetMouseButtonUp(button);
		}
	}
}
