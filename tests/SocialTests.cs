/*
 * Runs the leaderboard, share and social-sample scenes against one in-process WebService that
 * every test shares. Static helpers hand out fresh numeric ids, write JSON accounts files for FB
 * to read and call the service directly, so tests can seed server state. Start then points FB and
 * the social manager at that state before a scene loads. Because the service, the id counter and
 * those static settings are shared, each test uses its own ids rather than resetting the server.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json;
using Player;
using PRIDALIN;
using Services;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The leaderboard, the share and the social sample, against the services started in-process.</summary>
	public class SocialTests
	{
		/// <summary>
		/// Created once for the class, so every test talks to the same server and sees what earlier
		/// tests uploaded.
		/// </summary>
		internal static readonly WebService service = Serve();
		/// <summary>
		/// Ids continue from here (5001, 5002, …), so ids from different tests don't overlap on the
		/// shared server.
		/// </summary>
		static int lastId = 5000;

		static WebService Serve()
		{
			// Port 0 lets the OS choose a free loopback port; the probe is stopped so that
			// WebService can bind that port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			WebService s = new WebService(port);
			s.Start();
			return s;
		}

		/// <summary>New Facebook ids, each account a friend of the others.</summary>
		internal static string[] Ids(int count) { return Enumerable.Range(0, count).Select(i => (++lastId).ToString()).ToArray(); }

		/// <summary>An accounts file where signedIn signs in; names go with ids.</summary>
		internal static string Facebook(string signedIn, string[] ids, params string[] names)
		{
			string file = Path.GetTempFileName();
			// Each account lists every other id as a friend; names[i] must exist for each id, or
			// the lookup throws.
			File.WriteAllText(file, JsonConvert.SerializeObject(new { signedIn, accounts = ids.Select((id, i) => new { id, name = names[i], friends = ids.Where(f => f != id) }) }));
			return file;
		}

		static string Call(string op, params string[] data)
		{
			PRIDALINRequestBuilder request = new PRIDALINRequestBuilder(PRIDALINRequestBuilder.Format.XML, op);
			// data holds name/value pairs, so its length must be even; Call("GetScore", "GameID",
			// "8") sends one pair, GameID=8.
			for (int i = 0; i < data.Length; i += 2) request.AddData(data[i], data[i + 1]);
			// Blocks the test thread, polling every millisecond, until the request completes.
			WWW www = new WWW(service.Url, request.EncodeToBytes(), null);
			while (!www.isDone) Thread.Sleep(1);
			// The answer is read from the element named after the operation, for example
			// GetScoreResult for "GetScore".
			return PRIDALINRequestBuilder.GetXMLResult(www.text, op + "Result");
		}

		internal static Game Start(string scene, string accounts, long best)
		{
			Game game = new Game();
			// These statics are set before game.Start, so the scene loads against this test's
			// accounts, service and saved best score.
			FB.AccountsFile = accounts;
			PRIDALINMultiplayerSocialManager.WebServiceURL = service.Url;
			IAPCreator.created = false;
			ExtraPower.data.Score = best;
			ExtraPower.save_Data();
			game.Start(scene);
			// Only the Leaderboard scene is signed in here; other scenes start signed out.
			if (scene == "Leaderboard") game.Run("wait 1", "click SignIn", "wait 4");
			return game;
		}

		static List<string> Log()
		{
			List<string> log = new List<string>();
			// The handler stays attached after the test, so the list only gathers messages logged
			// from this point on.
			Debug.Logged += log.Add;
			return log;
		}

		[Fact]
		public void Friends_see_each_others_best_score_ranked_with_pictures_the_board_follows_an_upload_and_signing_out_clears_it()
		{
			string[] ids = Ids(2);
			// The first session signs in as the second account with 300 and is closed at once, so
			// its score sits on the server before the first account signs in with 500.
			using (Start("Leaderboard", Facebook(ids[1], ids, "Cara Best", "Dan Low"), 300)) { }
			using Game game = Start("Leaderboard", Facebook(ids[0], ids, "Cara Best", "Dan Low"), 500);

			string texts = game.Run("texts");
			foreach (string row in new[] { "Row1/Text_FirstName: Cara", "Row1/Text_Score: 500", "Row2/Text_FirstName: Dan", "Row2/Text_Score: 300", "UserName: Cara Best" })
				Assert.Contains(row, texts);
			// Friend pictures load as textures named "<id> picture".
			Assert.Equal(ids[1] + " picture", Session.Named("Leaderboard/ScoreGroup/Row2/profilePhoto", false).GetComponent<Renderer>().material.mainTexture.name);
			Assert.False(Session.Named("LoginGroup", true).activeSelf);
			// After uploading 600, reopening the board must show the new best in the top row.
			GameOverLeaderBoardController.Instance.UploadScore(600);
			Assert.Contains("Row1/Text_Score: 600", game.Run("wait 0.5", "click LeaderboardButton", "wait 1.5", "texts"));

			string signedOut = game.Run("click LogOut", "wait 0.5", "texts");
			Assert.DoesNotContain("Row1", signedOut);
			Assert.DoesNotContain("Cara", signedOut);
			Assert.True(Session.Named("LoginGroup", true).activeSelf);
			Assert.False(Session.Named("LogOut", true).activeSelf);
			Assert.False(FB.IsLoggedIn);
		}

		[Fact]
		public void Sharing_posts_the_score_and_the_overlay_tells_done_cancelled_or_failed_then_hides()
		{
			string[] ids = Ids(1);
			using Game game = Start("Leaderboard", Facebook(ids[0], ids, "Gil"), 10);
			// The UIScript sits on an inactive object next to an AudioSource and is driven only by
			// Engine.Message calls.
			GameObject room = new GameObject("UI");
			room.SetActive(false);
			room.AddComponent<AudioSource>();
			UIScript ui = room.AddComponent<UIScript>();

			Engine.Message(ui, "Action_FbShare", null);
			Assert.Contains("Hud(Clone)/StatusText: Done", game.Run("texts"));
			// The status image's shader differs by outcome: the AlphaFromG shader for Done here,
			// AlphaFromB for Failed below.
			Assert.Equal("PRIDALIN/Special/Color_AlphaFromG", Session.Named("StatusImg", false).GetComponent<Renderer>().sharedMaterial.shader.name);
			// Input stays off while the overlay shows and comes back once it hides after about
			// three seconds.
			Assert.False(InputX.enabled);
			game.Run("wait 3.1");
			Assert.DoesNotContain("StatusText", game.Run("texts"));
			Assert.True(InputX.enabled);

			// A result whose JSON has cancelled true reads Cancelled, while one carrying an error
			// string reads Failed.
			Engine.Message(ui, "posted", new FBResult("{\"cancelled\":true}", null));
			Assert.Contains("StatusText: Cancelled", game.Run("texts"));
			Engine.Message(ui, "posted", new FBResult(null, "The network is down"));
			Assert.Contains("StatusText: Failed", game.Run("texts"));
			Assert.Equal("PRIDALIN/Special/Color_AlphaFromB", Session.Named("StatusImg", false).GetComponent<Renderer>().sharedMaterial.shader.name);
			game.Run("wait 3");
			Assert.True(InputX.enabled);
		}

		[Fact]
		public void The_social_sample_shows_the_user_and_friends_and_each_key_does_its_job()
		{
			string[] ids = Ids(2);
			// The friend is registered and given score L1:7 under GameID 1 through the service
			// before the scene opens.
			Call("Login", "UserName", ids[1], "Password", "", "FullName", "Eve Pridalin");
			Call("UploadScore", "GameID", "1", "UserName", ids[1], "Score", "L1:7");
			using Game game = Start("SocialTest", Facebook(ids[0], ids, "Fay Pridalin", "Eve Pridalin"), 0);
			List<string> log = Log();
			string gui = game.Run("wait 1", "gui");
			Assert.Contains("---PRIDALINUserEnvelope-------- Me : Fay Pridalin --------------", gui);
			Assert.Contains("Eve Pridalin\nScore : L1:7\n<" + ids[1] + " picture 50x50>", gui);

			// Raising the friend's score before the key presses lets the check below see that the
			// friend list was reloaded (L1:8).
			Call("UploadScore", "GameID", "1", "UserName", ids[1], "Score", "L1:8");
			game.Run("key Return", "wait 0.5", "key Space", "wait 0.5", "key C", "wait 0.5", "key R", "key B", "key O", "key S", "wait 0.5");
			Assert.Contains("Eve Pridalin\nScore : L1:8", game.Run("gui"));
			Assert.Matches(@"Fay Pridalin\nScore : L1:\d+", game.Run("gui"));
			foreach (string line in new[] { "Scores Uploaded ? True", "Friends Request Send? True", "Eve Pridalin", "Fay Pridalin" })
				Assert.Contains(line, log);
			// Brag and story posts are checked only for an id that starts with the signed-in id
			// and an underscore.
			Assert.Contains(log, l => l.StartsWith("Brag: {\"id\":\"" + ids[0] + "_"));
			Assert.Contains(log, l => l.StartsWith("Story: {\"id\":\"" + ids[0] + "_"));

			string created = log.Single(l => l.StartsWith("Success ? True Res :"));
			// Skips the 20 characters of "Success ? True Res :" to leave the JSON that carries
			// GroupID.
			PRIDALINGroupEnvelop group = new PRIDALINGroupEnvelop { GroupID = JsonConvert.DeserializeAnonymousType(created.Substring(20), new { GroupID = "" }).GroupID };
			group.LoadAllMembers();
			game.Run("wait 0.5");
			// The group made by a key press has the signed-in user as its only member and admin.
			Assert.Equal(ids[0], group.Members.Single().UserName);
			Assert.True(group.isMainUserAdmin);
		}

		[Fact]
		public void Only_the_top_five_of_the_player_and_friends_are_shown_best_first()
		{
			string[] ids = Ids(7);
			string[] names = { "Me", "F10", "F60", "F20", "F50", "F40", "F30" };
			for (int i = 1; i < 7; i++)
			{
				Call("Login", "UserName", ids[i], "Password", "", "FullName", names[i]);
				// Substring(1) turns "F60" into score "60". Sorting 60, 50, 40, 30, 20 and 10 with
				// the player's 35 gives F60, F50, F40, Me, F30, so F20 and F10 are cut.
				Call("UploadScore", "GameID", "8", "UserName", ids[i], "Score", names[i].Substring(1));
			}
			using Game game = Start("Leaderboard", Facebook(ids[0], ids, names), 35);
			string texts = game.Run("texts");
			string[] shown = texts.Split('\n').Where(l => l.Contains("Text_FirstName")).Select(l => l.Split(": ")[1]).ToArray();
			Assert.Equal(new[] { "F60", "F50", "F40", "Me", "F30" }, shown);
		}

		[Fact]
		public void The_best_score_merges_with_the_server_and_only_scores_not_below_the_last_upload_are_sent()
		{
			string[] ids = Ids(1);
			string accounts = Facebook(ids[0], ids, "Hal");
			using (Start("Leaderboard", accounts, 500)) { }
			using Game game = Start("Leaderboard", accounts, 0);
			// The local best of 0 is raised to the 500 stored on the server by the first session.
			Assert.Equal(500, ExtraPower.data.Score);

			List<string> log = Log();
			// 400 is below the best and isn't sent; 800 goes to an unreachable URL and isn't
			// logged as uploaded; only 600 reaches the server.
			GameOverLeaderBoardController.Instance.UploadScore(400);
			game.Run("wait 0.5");
			PRIDALINMultiplayerSocialManager.WebServiceURL = "http://127.0.0.1:1/";
			GameOverLeaderBoardController.Instance.UploadScore(800);
			game.Run("wait 0.5");
			PRIDALINMultiplayerSocialManager.WebServiceURL = service.Url;
			GameOverLeaderBoardController.Instance.UploadScore(600);
			game.Run("wait 0.5");
			Assert.Equal(new[] { "Score Uploaded Successfully : 600" }, log.Where(l => l.StartsWith("Score Uploaded")));
			Assert.Contains("\"600\"", Call("GetScore", "GameID", "8", "UserName", ids[0]));
		}

		[Fact]
		public void Sign_in_fails_for_a_wrong_password_or_an_unknown_Facebook_account()
		{
			string[] ids = Ids(1);
			using Game game = Start("Leaderboard", Facebook("404", ids, "Ivy"), 0);
			List<string> failures = new List<string>();
			// Collects each failure message so the two expected ones can be checked in order.
			PRIDALINMultiplayerSocialManager.Instance.onLoginFailed += failures.Add;
			game.Run("click SignIn", "wait 4");
			Assert.True(Session.Named("LoginGroup", true).activeSelf);
			Assert.False(PRIDALINMultiplayerSocialManager.Instance.isLoggedIn);
			// The first login with "secret" adds no failure; the second with "guess" gives the
			// wrong-password message.
			PRIDALINMultiplayerSocialManager.Instance.Login(PRIDALINMultiplayerSocialManager.Account.Eltetix, "own" + ids[0], "secret");
			game.Run("wait 0.5");
			PRIDALINMultiplayerSocialManager.Instance.Login(PRIDALINMultiplayerSocialManager.Account.Eltetix, "own" + ids[0], "guess");
			game.Run("wait 0.5");
			Assert.Equal(new[] { "No account 404 in " + FB.AccountsFile, "Wrong password for own" + ids[0] }, failures);
		}

		[Fact]
		public void The_account_type_follows_the_name_and_only_the_groups_creator_is_its_admin()
		{
			string[] ids = Ids(1);
			using Game game = Start("Leaderboard", Facebook(ids[0], ids, "Jo"), 0);
			// Examples: "Guest_12" is Guest, "jo2" is Eltetix and "12jo" is Facebook.
			Assert.Equal(new[] { PRIDALINMultiplayerSocialManager.Account.Guest, PRIDALINMultiplayerSocialManager.Account.Eltetix, PRIDALINMultiplayerSocialManager.Account.Facebook },
				new[] { "Guest_12", "jo2", "12jo" }.Select(n => new PRIDALINUserEnvelope(n).accountType));

			// The group is created through the service by a different user, so its admin is that
			// user, not the signed-in one.
			Call("Login", "UserName", "boss" + ids[0], "Password", "", "FullName", "Boss");
			string id = JsonConvert.DeserializeAnonymousType(Call("CreateGroup", "GameID", "8", "GroupName", "Crew", "UserName", "boss" + ids[0]), new { GroupID = "" }).GroupID;
			PRIDALINGroupEnvelop group = new PRIDALINGroupEnvelop { GroupID = id };
			group.LoadAllMembers();
			game.Run("wait 0.5");
			Assert.Equal("boss" + ids[0], group.AdminUserID);
			Assert.False(group.isMainUserAdmin);
		}
	}
}
