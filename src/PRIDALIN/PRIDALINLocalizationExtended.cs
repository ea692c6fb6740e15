using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace PRIDALIN
{
	/// <summary>
	/// Text translation for the selected language, from its table shipped with the game
	/// (Localization/LANGUAGE.json: English text to translated text).
	/// </summary>
	public static class PRIDALINLocalizationExtended
	{
		static PRIDALINLocalizationController.Language? loaded;
		static Dictionary<string, string> table;

		/// <summary>
		/// The text in the selected language when a translation of it is available, else the text
		/// as given. Called as PRIDALINLocalizationExtended.TranslateIfAvailable(text) and as
		/// text.TranslateIfAvailable().
		/// </summary>
		public static string TranslateIfAvailable(this string text)
		{
			PRIDALINLocalizationController.Language language = PRIDALINLocalizationController.GetSelectedLanguage;
			if (loaded != language)
			{
				Stream stream = typeof(PRIDALINLocalizationExtended).Assembly.GetManifestResourceStream(language + ".json");
				table = stream == null ? new Dictionary<string, string>() : JsonConvert.DeserializeObject<Dictionary<string, string>>(new StreamReader(stream).ReadToEnd());
				loaded = language;
			}
			string translated;
			return table.TryGetValue(text, out translated) ? translated : text;
		}
	}
}
