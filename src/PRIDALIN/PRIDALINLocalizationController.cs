using System;

namespace PRIDALIN
{
	/// <summary>
	/// The selected language and its change event (the language issue fills it).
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

		public static PRIDALINLocalizationController Instance
		{
			get { throw new NotImplementedException(); }
		}

		public static Language GetSelectedLanguage
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Raised when the selected language changes.
		/// </summary>
		public event Action languageChanged;
	}
}
