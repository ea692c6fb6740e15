// Scenes of the home: the loader (the persistent StartGame object with the promotion SDK) and the home
// screen (StartScreen).
using PRIDALIN;
using PRIDALIN.Promotion;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Build index 0 is a single object carrying both StartGame and PRIDALINPromotion. The
		/// scene builds nothing else, not even a camera.
		/// </summary>
		public static void Loader()
		{
			GameObject start = new GameObject("StartGame");
			start.AddComponent<StartGame>();
			start.AddComponent<PRIDALINPromotion>();
		}

		public static void StartScreen()
		{
			// The camera sits 10 units in front of the z = 0 plane that holds the title, zombie
			// and buttons. The background at z = 5 lies behind them.
			GameObject camObject = new GameObject("Main Camera");
			camObject.tag = "MainCamera";
			camObject.transform.position = new Vector3(0f, 0f, -10f);
			Camera cam = camObject.AddComponent<Camera>();
			cam.orthographic = true;

			new GameObject("Background").AddComponent<Size>().transform.position = new Vector3(0f, 0f, 5f);

			GameObject title = Art("Title", new Vector3(0f, 3f, 0f));
			// Every language slot gets its own 4x4 blank texture named after its language, so none
			// is left null.
			MyLanguage language = title.AddComponent<MyLanguage>();
			language.tEnglish = Blank("TitleEnglish"); language.tArabic = Blank("TitleArabic");
			language.tRusian = Blank("TitleRussian"); language.tJapanise = Blank("TitleJapanese");
			language.tSpanish = Blank("TitleSpanish"); language.tChinise = Blank("TitleChinese");
			language.tFranch = Blank("TitleFrench"); language.tKorean = Blank("TitleKorean");
			language.tDutch = Blank("TitleDutch"); language.tHindi = Blank("TitleHindi");
			language.tGerman = Blank("TitleGerman");

			// The menu zombie walks in (footsteps), throws its shoe at the screen, then idles.
			GameObject zombie = new GameObject("MAinScPlayer");
			zombie.transform.position = new Vector3(-5f, -2f, 0f);
			zombie.AddComponent<AudioSource>();
			MAinScPlayer player = zombie.AddComponent<MAinScPlayer>();
			player.anim = zombie.AddComponent<Animator>();
			player.anim.runtimeAnimatorController = new RuntimeAnimatorController();
			// The walk-in lasts 2 s and plays once, with footsteps at 0.5 s and 1 s and the
			// ThrowAniamtion event at 1.5 s. The idle loops every second with one footstep.
			player.anim.runtimeAnimatorController.clips.Add(Clip("walk throw", false, 2f, (0.5f, "footstepsound"), (1f, "footstepsound"), (1.5f, "ThrowAniamtion")));
			player.anim.runtimeAnimatorController.clips.Add(Clip("crazy1", true, 1f, (0.5f, "footstepsound")));
			// The shoe is placed at (-4.5, -1, 0), 0.5 right of and 1 above the zombie at (-5, -2,
			// 0), before it is put under the zombie.
			player.Shoes = Art("Shoe", new Vector3(-4.5f, -1f, 0f));
			player.Shoes.transform.parent = zombie.transform;
			// HitMe sits 2 units in front of the camera at z = -10, turned 90 degrees about z.
			player.HitMePosition = new GameObject("HitMe").transform;
			player.HitMePosition.position = new Vector3(0f, 0f, -8f);
			player.HitMePosition.eulerAngles = new Vector3(0f, 0f, 90f);
			player.animcurve = new PRIDALINAnimationCurve { curve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f) };
			player.ShoesThrow = new AudioClip { name = "ShoesThrow" };
			player.ShoesHit = new AudioClip { name = "ShoesHit" };
			player.foot = new AudioClip { name = "foot" };

			HomeManager home = new GameObject("HomeManager").AddComponent<HomeManager>();
			home.buttonClickClip = new AudioClip { name = "ButtonClick" };
			home.moreBtn = Art("More", new Vector3(7f, -3.5f, 0f));

			MainScUi ui = new GameObject("MainScUi").AddComponent<MainScUi>();
			ui.UiCam = cam;
			GameObject best = new GameObject("HighScore");
			best.transform.parent = ui.transform;
			best.transform.position = new Vector3(6f, 3.5f, 0f);
			ui.HighScoreText = best.AddComponent<TextMesh>();
			// Play is stretched to 3 by 1 and is the only Art object here given a collider.
			GameObject play = Art("Play", new Vector3(0f, -3f, 0f));
			play.transform.localScale = new Vector3(3f, 1f, 1f);
			play.AddComponent<BoxCollider>();

			LeaderboardGroups(new Vector3(-7f, 0f, 0f));
		}

		/// <summary>
		/// Each call makes its own Unlit/Transparent material, so setting one object's texture
		/// leaves the others unchanged.
		/// </summary>
		static GameObject Art(string name, Vector3 position)
		{
			GameObject go = new GameObject(name);
			go.transform.position = position;
			go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
			return go;
		}

		static Texture2D Blank(string name)
		{
			return new Texture2D(4, 4) { name = name };
		}

		static AnimationClip Clip(string name, bool loop, float length, params (float time, string function)[] events)
		{
			AnimationClip clip = new AnimationClip { name = name, loop = loop, length = length };
			// Each (time, function) pair becomes one AnimationEvent, added in the order given.
			foreach (var e in events) clip.events.Add(new AnimationEvent { time = e.time, functionName = e.function });
			return clip;
		}
	}
}
