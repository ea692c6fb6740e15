using System;

namespace PRIDALIN
{
	/// <summary>
	/// Text translation for the selected language (the language issue fills it).
	/// </summary>
	public static class PRIDALINLocalizationExtended
	{
		/// <summary>
		/// The text in the selected language when a translation of it is available, else the text
		/// as given. Called as PRIDALINLocalizationExtended.TranslateIfAvailable(text) and as
		/// text.TranslateIfAvailable().
		/// </summary>
		public static string TranslateIfAvailable(this string text)
		{
			return text;
		}
	}
}
