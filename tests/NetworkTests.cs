// The engine's networking under PRIDALINNetwork's own code: the NetworkTest samples between this
// process and a player process on the in-process services, then the rules they rest on.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Services;
using UnityEngine;
using Xunit;
using Master = Services.MasterServer;
using MasterServer = UnityEngine.MasterServer;

namespace Tests
{
	public class NetworkTests
	{
		/// <summary>
		/// Port 0 lets the system choose a free port, read back through master.Port; the field is
		/// static, so every test in the class shares one master server.
		/// </summary>
		static readonly Master master = new Master(0);
		/// <summary>
		/// Static field initializers run in the order written, so master already exists when Serve
		/// reads its port.
		/// </summary>
		static readonly WebService service = Serve();

		/// <summary>The social tests' web service, naming this master server.</summary>
		static WebService Serve()
		{
			// This changes the shared SocialTests service object, so those tests see this master
			// server address too.
			SocialTests.service.MasterServer = "127.0.0.1:" + master.Port;
			return SocialTests.service;
		}

		/// <summary>`dotnet player.dll SCENE` on the in-process services: commands as typed, output as printed.</summary>
		sealed class Peer : IDisposable
		{
			readonly Process process;
			readonly StringBuilder output = new StringBuilder();

			public Peer(string scene)
			{
				// The peer is a separate process started in the test output folder, with stdin and
				// stdout redirected so it can be typed to and read.
				ProcessStartInfo start = new ProcessStartInfo("dotnet", "player.dll " + scene) { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true };
				start.Environment["WEB_SERVICE_URL"] = service.Url;
				// The peer gets its own data folder under the temp path, kept apart from this
				// process's prefs.
				start.Environment["XDG_DATA_HOME"] = Path.Combine(Path.GetTempPath(), "slingshot-peer");
				process = Process.Start(start);
				// Output lines arrive on another thread, so appends here and reads in Output both
				// lock the builder.
				process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
				process.BeginOutputReadLine();
			}

			public string Output { get { lock (output) return output.ToString(); } }
			public void Type(params string[] commands) { foreach (string c in commands) process.StandardInput.WriteLine(c); }
			public void Dispose()
			{
				// quit is typed first; the process is killed only if it hasn't exited within 5 s.
				Type("quit");
				if (!process.WaitForExit(5000)) process.Kill();
			}
		}

		static Game Start(string scene)
		{
			Game game = new Game();
			// The URL must be set before Start so the scene's code reads it.
			PRIDALINMultiplayerSocialManager.WebServiceURL = service.Url;
			return game.Start(scene);
		}

		/// <summary>Runs this game and the peer side by side, about in real time, until done holds for this game's gui.</summary>
		static string Until(Game game, Peer peer, Func<string, bool> done)
		{
			string gui = "";
			// Each round gives the peer 0.3 s of game time, sleeps 300 ms of real time so it can
			// keep up, then runs this game 0.3 s; the wall clock cap is 40 s.
			for (Stopwatch clock = Stopwatch.StartNew(); !done(gui) && clock.Elapsed.TotalSeconds < 40;)
			{
				peer.Type("wait 0.3", "gui");
				Thread.Sleep(300);
				gui = game.Run("wait 0.3", "gui");
			}
			// On failure the message holds this game's last gui text and all of the peer's output.
			Assert.True(done(gui), gui + "\n--- peer:\n" + peer.Output);
			return gui;
		}

		/// <summary>
		/// Both sides print this line when the player data exchange is complete; the tests wait for
		/// it on each side.
		/// </summary>
		const string AllData = "Received All Players Data. Now it is safe to use friends data";

		[Fact]
		public void An_invited_player_accepts_both_start_the_cubes_follow_the_other_pointer_and_cancelling_leaves()
		{
			using Game game = Start("NetworkTest");
			game.Run("set NetworkTest TestNetworkCaller loginId alice");
			using Peer peer = new Peer("NetworkInvite");
			peer.Type("set NetworkTest TestNetworkCaller friendLoginId alice", "wait 0.5", "key I");

			string gui = Until(game, peer, g => g.Contains(AllData) && peer.Output.Contains(AllData));
			Assert.Contains("Got Request From player2\nI accepted requested sent by player2 || 127.0.0.1,", gui);
			Assert.Contains("Connected player2 , 127.0.0.1:", gui);
			Assert.Contains("Game Started with 1 Players", gui);
			Assert.Contains("Request to play sent to alice ? True", peer.Output);
			Assert.Contains("Connected alice , 127.0.0.1:", peer.Output);
			Assert.Contains("Game Started with 1 Players", peer.Output);

			// A drag on the peer moves its pointer; this game must then see player2's cube follow
			// to (22.1, 11.5, 20).
			peer.Type("down 100 100", "move 1100 600", "wait 0.5", "up");
			Until(game, peer, g => game.Run("find player2").Contains("at (22.1, 11.5, 20.0)"));

			// Key C cancels; the peer must see the disconnect, the request must have been raised
			// only once, and this side ends disconnected.
			gui = game.Run("key C", "wait 6", "gui");
			Until(game, peer, g => peer.Output.Contains("Player Disconnected :127.0.0.1"));
			Assert.Single(Regex.Matches(gui, "Got Request From"));
			Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
		}

		[Fact]
		public void A_request_not_yet_answered_is_raised_once()
		{
			using Game game = Start("NetworkTest");
			game.Run("set NetworkTest TestNetworkCaller loginId alice", "frames 1");
			int requests = 0;
			// The handler is replaced with a counter, so every raise of the request is seen.
			PRIDALINNetwork.Instance.onReceivedGameRequest = host => requests++;
			using Peer peer = new Peer("NetworkInvite");
			peer.Type("set NetworkTest TestNetworkCaller friendLoginId alice", "wait 0.5", "key I");
			Until(game, peer, g => requests > 0);
			// Ten more seconds must not raise the same unanswered request again.
			game.Run("wait 10");
			Assert.Equal(1, requests);
		}

		[Fact]
		public void Matchmaking_pairs_two_players_with_the_same_extra_data()
		{
			using Game game = Start("NetworkTest");
			// Key M starts matchmaking on both sides; they are paired without any invite.
			game.Run("set NetworkTest TestNetworkCaller loginId alice", "key M", "wait 1");
			using Peer peer = new Peer("NetworkInvite");
			peer.Type("wait 0.5", "key M");

			string gui = Until(game, peer, g => g.Contains(AllData) && peer.Output.Contains(AllData));
			Assert.Contains("Player Connected :127.0.0.1", gui);
			Assert.Contains("Connected player2 , 127.0.0.1:", gui);
			Assert.Contains("Game Started with 1 Players", gui);
			Assert.Contains("Connected To Server", peer.Output);
			Assert.Contains("Connected alice , 127.0.0.1:", peer.Output);
			Assert.Contains("Game Started with 1 Players", peer.Output);
		}

		/// <summary>
		/// Host comments read sender%type%invitees%extra data; matchmaking leaves the invitee field
		/// empty.
		/// </summary>
		[Theory]
		[InlineData(true, "alice%matchmaking%%lvl1")]
		[InlineData(false, "alice%invite%bob%lvl1")]
		public void A_host_is_listed_on_the_master_server_until_aborted_and_reports_no_failure_later(bool matchmaking, string comment)
		{
			using Game game = new Game();
			PRIDALINMultiplayerSocialManager.WebServiceURL = service.Url;
			// Unity's MasterServer (aliased) is pointed at the in-process master for this test.
			MasterServer.ipAddress = "127.0.0.1";
			MasterServer.port = master.Port;
			PRIDALINNetwork net = PRIDALINNetwork.Instance;
			net.Login("alice");
			bool initialized = false, failed = false;
			net.eventOnServerInitialized += () => initialized = true;
			net.matchMakingFailed += () => failed = true;
			net.onSentRequestTimeOutReached += () => failed = true;

			// Both calls ask for two players; either way this game becomes the listed server.
			Assert.True(matchmaking ? net.StartMatchMaker(2, 2, "lvl1") : net.SendRequestToPlay(2, new[] { "bob" }, "lvl1"));
			Engine.Run(1.5f);
			Assert.True(initialized && Network.isServer);
			MasterServer.RequestHostList(null);
			Engine.Run(0.5f);
			// No game id without the social manager's Init: the host is listed under an empty game type.
			HostData host = MasterServer.PollHostList().Single();
			Assert.Equal(("alice", comment, "127.0.0.1", Network.player.port), (host.gameName, host.comment, host.ip[0], host.port));

			// Aborting must stop the server and remove its listing.
			if (matchmaking) net.AbortMatchMakinProcess(); else net.AbortSentRequest();
			Engine.Run(0.5f);
			MasterServer.RequestHostList(null);
			Engine.Run(0.5f);
			Assert.False(Network.isServer);
			Assert.Empty(MasterServer.PollHostList());
			// Past the 40 s and 30 s timeouts (fast: nothing is connected).
			Engine.Run(45f);
			Assert.False(failed);
		}

		[Fact]
		public void Accepting_a_host_that_is_gone_fails_to_connect()
		{
			using Game game = new Game();
			string error = null;
			PRIDALINNetwork.Instance.eventOnFailedToConnect += e => error = e.ToString();
			// A listener opened and then stopped yields a port on which nothing listens.
			TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
			closed.Start();
			int port = ((IPEndPoint)closed.LocalEndpoint).Port;
			closed.Stop();

			// Connecting there must raise FailedToConnect with ConnectionFailed and leave the peer
			// type Disconnected.
			new PlayerHost { loginId = "bob", hostData = new HostData { ip = new[] { "127.0.0.1" }, port = port } }.Connect();
			Engine.Run(0.2f);
			Assert.Equal("ConnectionFailed", error);
			Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
		}

		[Fact]
		public void Host_comments_give_the_host_type_and_the_request_which_names_its_players_in_any_case()
		{
			using Game game = new Game();
			// GetHostType is private and is called through reflection.
			MethodInfo hostType = typeof(PRIDALINNetwork).GetMethod("GetHostType", BindingFlags.Instance | BindingFlags.NonPublic);
			// matchmaking in the third field wins over invite; a comment without the separators,
			// or null, gives None.
			Assert.Equal(new[] { PRIDALINNetwork.HostType.MatchMaking, PRIDALINNetwork.HostType.MatchMaking, PRIDALINNetwork.HostType.Request, PRIDALINNetwork.HostType.None, PRIDALINNetwork.HostType.None },
				new[] { "a%matchmaking%%x", "a%invite%matchmaking%x", "a%invite%b%x", "__full__", null }.Select(c => (PRIDALINNetwork.HostType)hostType.Invoke(PRIDALINNetwork.Instance, new object[] { c })));

			// Invitees are split on $; isRequestedMe matches bob to Bob regardless of case and
			// never matches the sender.
			RequestEnvelope invite = RequestEnvelope.FromHostMetaData("me%invite%a$Bob%x y");
			Assert.Equal(("me", "a|Bob", "x y"), (invite.requestFrom, string.Join("|", invite.requestTo), invite.encodedExtraData));
			Assert.True(invite.isRequestedMe("bob"));
			Assert.False(invite.isRequestedMe("me"));
			// A matchmaking comment yields one empty invitee.
			Assert.Equal(new[] { "" }, RequestEnvelope.FromHostMetaData("me%matchmaking%%x").requestTo);
			RequestEnvelope full = RequestEnvelope.FromHostMetaData("__full__");
			// A comment with no % gives the whole text as sender, no invitees and null extra data,
			// so isRequestedMe is false even for that name.
			Assert.Equal(("__full__", 0, (string)null), (full.requestFrom, full.requestTo.Length, full.encodedExtraData));
			Assert.False(full.isRequestedMe("__full__"));
		}

		[Fact]
		public void A_request_needs_a_friend_and_two_players_and_matchmaking_a_maximum_not_below_its_minimum()
		{
			using Game game = new Game();
			PRIDALINNetwork net = PRIDALINNetwork.Instance;
			// A request needs at least two players and at least one friend; matchmaking needs a
			// minimum of at least 2 and a maximum not below it.
			Assert.False(net.SendRequestToPlay(1, new[] { "a" }, ""));
			Assert.False(net.SendRequestToPlay(2, new string[0], ""));
			Assert.True(net.SendRequestToPlay(2, new[] { "a" }, ""));
			Assert.False(net.StartMatchMaker(1, 4, ""));
			Assert.False(net.StartMatchMaker(3, 2, ""));
			// With no master server the matchmaking host waits for players: a second one is one too many.
			MasterServer.port = 0;
			MasterServer.ClearHostList();
			Assert.True(net.StartMatchMaker(2, 2, ""));
			Engine.Run(0.5f);
			using TcpClient first = new TcpClient("127.0.0.1", Network.player.port), second = new TcpClient("127.0.0.1", Network.player.port);
			Engine.Run(0.5f);
			Assert.Single(Network.connections);
		}

		[Fact]
		public void GameDemo_moves_a_listed_players_cube_and_drops_malformed_or_foreign_positions()
		{
			using Game game = new Game();
			PRIDALINNetwork.Instance.Login("me");
			// Only bob is listed; me is the logged-in player, and eve is in neither.
			PRIDALINNetwork.Instance.listOfPlayers.Add(new PlayerMetaData { PlayerID = "bob" });
			GameObject bob = new GameObject("bob"), me = new GameObject("me");
			GameDemo demo = new GameObject("NetworkTest").AddComponent<GameDemo>();

			// Two coordinates, a non-number, an extra $ part, the own or an unlisted id, an empty
			// string and null must each leave every cube where it was.
			foreach (string data in new[] { "bob$1,2", "bob$1,x,3", "bob$1,2,3$4", "me$1,2,3", "eve$1,2,3", "", null })
				demo.GetRemotePosition(data);
			Assert.Equal((Vector3.zero, Vector3.zero), (bob.transform.position, me.transform.position));
			demo.GetRemotePosition("bob$1.5,-2,3");
			Assert.Equal(new Vector3(1.5f, -2f, 3f), bob.transform.position);
		}
	}
}
