using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// The framework's prefs calls. Values go to UnityEngine.PlayerPrefs under the same keys, so
	/// PlayerPrefs.HasKey and PlayerPrefs.Get* see what is stored here (ExtraPower checks
	/// "_Game_Data" that way).
	/// </summary>
	public static class PlayerPrefsX
	{
		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
		}

		/// <summary>
		/// Gives the stored string, or null when the key is not stored; returns whether it was.
		/// </summary>
		public static bool GetString(string key, out string value)
		{
			if (!PlayerPrefs.HasKey(key))
			{
				value = null;
				return false;
			}
			value = PlayerPrefs.GetString(key);
			return true;
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}

		/// <summary>
		/// Writes the prefs to disk now, as PlayerPrefs.Save does.
		/// </summary>
		public static void Save()
		{
			PlayerPrefs.Save();
		}
	}
}
