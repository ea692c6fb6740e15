// F1, the engine's networking under PRIDALINNetwork's own code in one process; the two-peer flows
// need the social manager (its game id and polling) and come with it.
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using Master = Services.MasterServer;

namespace Tests
{
	public class NetworkTests
	{
		[Fact]
		public void MatchmakingHostIsListedOnTheMasterServerUntilAborted()
		{
			using Master master = new Master(0);
			using Game game = new Game();
			MasterServer.ipAddress = "127.0.0.1";
			MasterServer.port = master.Port;
			PRIDALINNetwork net = PRIDALINNetwork.Instance;
			net.Login("alice");
			bool initialized = false;
			net.eventOnServerInitialized += () => initialized = true;

			Assert.True(net.StartMatchMaker(2, 2, "lvl1"));
			Engine.Run(1.5f);
			Assert.True(initialized && Network.isServer);
			// No game id without the social manager's Init: the host is listed under an empty game type.
			HostData host = MasterServer.PollHostList().Single();
			Assert.Equal(("alice", "alice%matchmaking%%lvl1", "127.0.0.1", Network.player.port), (host.gameName, host.comment, host.ip[0], host.port));

			net.AbortMatchMakinProcess();
			Engine.Run(0.5f);
			MasterServer.RequestHostList(null);
			Engine.Run(0.5f);
			Assert.False(Network.isServer);
			Assert.Empty(MasterServer.PollHostList());
		}

		[Fact]
		public void AcceptingAHostThatIsGoneFailsToConnect()
		{
			using Game game = new Game();
			string error = null;
			PRIDALINNetwork.Instance.eventOnFailedToConnect += e => error = e.ToString();
			TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
			closed.Start();
			int port = ((IPEndPoint)closed.LocalEndpoint).Port;
			closed.Stop();

			new PlayerHost { loginId = "bob", hostData = new HostData { ip = new[] { "127.0.0.1" }, port = port } }.Connect();
			Engine.Run(0.2f);
			Assert.Equal("ConnectionFailed", error);
			Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
		}
	}
}
