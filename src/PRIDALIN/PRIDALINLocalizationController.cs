using System;
using System.Globalization;

namespace PRIDALIN
{
	/// <summary>
	/// The selected language and its change event.
	/// </summary>
	public class PRIDALINLocalizationController
	{
		/// <summary>
		/// The languages by the names MyLanguage compares the selection's text with.
		/// </summary>
		public enum Language
		{
			English,
			Arabic,
			Spanish,
			French,
			Japanese,
			Russian,
			Chinese,
			Korean,
			Dutch,
			German,
			Hindi
		}

		// The system language codes of the languages above, in their order.
		static readonly string[] codes = { "en", "ar", "es", "fr", "ja", "ru", "zh", "ko", "nl", "de", "hi" };
		static readonly PRIDALINLocalizationController instance = new PRIDALINLocalizationController();

		/// <summary>
		/// The system language when it is one of the above, else English.
		/// </summary>
		Language selected = (Language)Math.Max(0, Array.IndexOf(codes, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName));

		public static PRIDALINLocalizationController Instance
		{
			get { return instance; }
		}

		public static Language GetSelectedLanguage
		{
			get { return instance.selected; }
		}

		/// <summary>
		/// Selects the language and raises languageChanged.
		/// </summary>
		public void SetSelectedLanguage(Language language)
		{
			selected = language;
			if (languageChanged != null)
				languageChanged();
		}

		/// <summary>
		/// Raised when the selected language changes.
		/// </summary>
		public event Action languageChanged;
	}
}
