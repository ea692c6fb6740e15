// Scenes of the social samples and the leaderboard: the social manager sample (SocialTest signs in with Facebook,
// SocialTestOwnAccount with the studio's own account), the leaderboard's groups as the home
// screen holds them (Leaderboard), and the PRIDALINHud prefab.
using OBTATIA;
using PRIDALIN;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		public static void SocialTest() { SocialTest(PRIDALINMultiplayerSocialManager.Account.Facebook); }

		public static void SocialTest(PRIDALINMultiplayerSocialManager.Account account)
		{
			TestPRIDALINMultiplayerSocialManager test = new GameObject("SocialTest").AddComponent<TestPRIDALINMultiplayerSocialManager>();
			test.accountToLoginWith = account;
			test.textureToUploadReadable = new Texture2D(64, 64);
		}

		public static void Leaderboard()
		{
			GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
			cam.AddComponent<Camera>().orthographic = true;
			cam.transform.position = new Vector3(0f, 0f, -10f);
			LeaderboardGroups(Vector3.zero);
		}

		/// <summary>IAPCreator with the sign-in group, five score rows, the leaderboard button, the user's name and the log-out button.</summary>
		public static IAPCreator LeaderboardGroups(Vector3 position)
		{
			IAPCreator creator = new GameObject("Leaderboard").AddComponent<IAPCreator>();
			creator.transform.position = position;
			creator.loginGroup = Child(creator.gameObject, "LoginGroup", 0f);
			Button(Child(creator.loginGroup, "SignIn", 2f), creator, "Login");
			creator.scoreGroup = Child(creator.gameObject, "ScoreGroup", 0f);
			creator.scoreViewGrp = new ScoreViewGroup();
			for (int i = 0; i < 5; i++)
			{
				GameObject row = Child(creator.scoreGroup, "Row" + (i + 1), 3f - i);
				Child(row, "Text_FirstName", 0f).AddComponent<TextMesh>();
				Child(row, "Text_Score", 0f).AddComponent<TextMesh>();
				Child(row, "profilePhoto", 0f).AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Texture"));
				row.SetActive(false);
				creator.scoreViewGrp.elementObject[i] = row;
			}
			creator.leaderboardbutton = Child(creator.gameObject, "LeaderboardButton", -3f);
			Button(creator.leaderboardbutton, creator, "StartShowCorutine");
			creator.leaderboardbutton.SetActive(false);
			creator.username = Child(creator.gameObject, "UserName", 4f).AddComponent<TextMesh>();
			creator.logOutButton = Child(creator.gameObject, "LogOut", -4f);
			Button(creator.logOutButton, creator, "LogOut");
			return creator;
		}

		static GameObject Child(GameObject parent, string name, float y)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(0f, y, 0f);
			return go;
		}

		static void Button(GameObject go, MonoBehaviour reference, string method)
		{
			go.AddComponent<BoxCollider>();
			ButtonDX button = go.AddComponent<ButtonDX>();
			button.ChildX = Child(go, "_Child", 0f);
			button.ChildX.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
			button.reference = reference;
			button.method = method;
			button.triggerOn = ButtonDX.TriggerOn.Click;
		}

		/// <summary>The overlay PRIDALINHud loads: its spinner StatusImg and its StatusText.</summary>
		public static GameObject Hud()
		{
			GameObject hud = null;
			Engine.Loading(() =>
			{
				hud = new GameObject("Hud");
				hud.AddComponent<PRIDALINHud>();
				Child(hud, "StatusImg", 0f).AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("PRIDALIN/Special/Color_AlphaFromR")) { mainTexture = new Texture2D(128, 128) };
				Child(hud, "StatusText", -1f).AddComponent<TextMesh>();
				Engine.MakeAsset(hud);
			});
			return hud;
		}
	}
}
