/*
 * Home-screen tests start the game at scene 0 or 1 and drive it with typed commands, then inspect
 * static instances and objects found in the scene. Each test gets its own Game from the field
 * initializer. Dispose sets back the language read when the test object was built, then disposes
 * the game, so a language chosen by one test does not carry into the next.
 */
using System;
using System.Linq;
using com.telmelio.wpnmanager;
using Player;
using PRIDALIN;
using PRIDALIN.Promotion;
using UnityEngine;
using Xunit;
using Language = PRIDALIN.PRIDALINLocalizationController.Language;

namespace Tests
{
	/// <summary>Home: loader to StartScreen, the promotion stand-ins, the play button; the language.</summary>
	public class HomeTests : IDisposable
	{
		readonly Game game = new Game();
		/// <summary>
		/// Read before any test changes the language, so Dispose can restore it.
		/// </summary>
		readonly Language system = PRIDALINLocalizationController.GetSelectedLanguage;

		public HomeTests() { StartGame.Created = false; } // as at a new start of the game

		public void Dispose()
		{
			PRIDALINLocalizationController.Instance.SetSelectedLanguage(system);
			game.Dispose();
		}

		[Fact]
		public void The_loader_leads_to_the_home_screen_which_sets_up_the_promotion_shows_the_best_score_and_plays()
		{
			// The best score is saved before the game starts, so the home screen has to load 4321
			// from the saved data to print it.
			ExtraPower.Load_Data();
			ExtraPower.data.Score = 4321;
			ExtraPower.save_Data();
			PRIDALINLocalizationController.Instance.SetSelectedLanguage(Language.Spanish);
			// The counter is static and keeps counting across games, so the checks below are
			// relative to it: one more once home is up, another after Escape.
			int armed = PRIDALINExitPopupInteraction.homeViewStarts;
			string texts = game.Start("0").Run("wait 1", "texts");

			Assert.Equal(1, Application.loadedLevel);
			Assert.Contains("MainScUi/HighScore: 4321", texts);
			Assert.True(MainScUi.Sound);
			Assert.Equal(1, PRIDALINPromotion.Instance.gameStarts);
			Assert.Same(Session.Named("More", false).GetComponent<Renderer>(), MoreButtonManager.instance.moreButton);
			Assert.Equal("ButtonClick", PRIDALINPromotionExtraConfig.Instance.buttonClickClip.name);
			Assert.Equal(("Tirachinas Loco Zombi Muerto", "¡Hey, mata al zombi y gana monedas!"),
				(PRIDALINAndroidNotification.Instance.title, PRIDALINAndroidNotification.Instance.message));
			Assert.Equal(armed + 1, PRIDALINExitPopupInteraction.homeViewStarts);
			game.Run("key Escape");
			Assert.Equal(armed + 2, PRIDALINExitPopupInteraction.homeViewStarts);

			// Application.LoadLevel only hands the index to Engine.RequestLoad, so one more frame
			// is run before loadedLevel is expected to read 2.
			game.Run("click Play", "frames 1");
			Assert.Equal(2, Application.loadedLevel);
		}

		[Fact]
		public void The_home_screen_without_the_promotion_goes_through_the_loader_first()
		{
			game.Start("1").Run("wait 1");
			Assert.Equal(1, Application.loadedLevel);
			Assert.True(PRIDALINPromotion.Instance);
			Assert.Equal(1, PRIDALINPromotion.Instance.gameStarts);
		}

		[Fact]
		public void The_menu_zombie_throws_its_shoe_at_the_screen_each_time()
		{
			game.Start("1").Run("wait 2");
			Session.Named("MAinScPlayer", false).GetComponent<MAinScPlayer>().ThrowAniamtion();
			game.Run("wait 0.5");
			// Every shoe counted must be active and resting at (0, 0, -8), so each of the two
			// throws has to reach that point.
			Assert.Equal(2, Engine.SceneObjects().Count(g => g.name == "Shoe(Clone)" && g.activeSelf && g.transform.position == new Vector3(0f, 0f, -8f)));
		}

		[Fact]
		public void The_title_art_follows_the_language_while_the_home_screen_is_up()
		{
			PRIDALINLocalizationController.Instance.SetSelectedLanguage(Language.English);
			game.Start("0").Run("wait 1");
			// The same material object is checked after each language change, so the title's
			// texture is swapped on it in place.
			Material title = Session.Named("Title", false).GetComponent<Renderer>().sharedMaterial;
			Assert.Equal("TitleEnglish", title.mainTexture.name);
			PRIDALINLocalizationController.Instance.SetSelectedLanguage(Language.Russian);
			Assert.Equal("TitleRussian", title.mainTexture.name);

			// Once scene 2 has replaced the home screen, a new language no longer reaches the
			// title's material.
			game.Run("load 2");
			PRIDALINLocalizationController.Instance.SetSelectedLanguage(Language.Hindi);
			Assert.Equal("TitleRussian", title.mainTexture.name);
		}

		[Fact]
		public void A_text_is_translated_where_the_selected_language_has_it()
		{
			PRIDALINLocalizationController.Instance.SetSelectedLanguage(Language.Spanish);
			Assert.Equal(("Puntuación", "Zombie"), ("Score".TranslateIfAvailable(), "Zombie".TranslateIfAvailable()));
			// German gives the text back unchanged, because it has no entry for it.
			PRIDALINLocalizationController.Instance.SetSelectedLanguage(Language.German);
			Assert.Equal("Score", "Score".TranslateIfAvailable());
		}
	}
}
