// Stand-in for the engine's old networking (NetworkView, RPCs, Network, MasterServer).
// The transport between peers comes with the networking issue; until then nothing connects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }
	public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }
	public enum NetworkConnectionError
	{
		NoError = 0, CreateSocketOrThreadFailure = -2, AlreadyConnectedToAnotherServer = -1, ConnectionFailed = 15,
		TooManyConnectedPlayers = 18, InvalidPassword = 23
	}
	public enum NetworkPeerType { Disconnected = 0, Server = 1, Client = 2, Connecting = 3 }
	public enum MasterServerEvent { RegistrationFailedGameName, RegistrationFailedGameType, RegistrationFailedNoServer, RegistrationSucceeded, HostListReceived }
	public enum NetworkStateSynchronization { Off, ReliableDeltaCompressed, Unreliable }

	public struct NetworkPlayer
	{
		internal int index;
		internal string address;
		internal int portNumber;
		public string ipAddress { get { return address ?? "0.0.0.0"; } }
		public string externalIP { get { return ipAddress; } }
		public int port { get { return portNumber; } }
		public string guid { get { return index.ToString(); } }
		public override string ToString() { return index.ToString(); }
		public override bool Equals(object other) { return other is NetworkPlayer p && p.index == index; }
		public override int GetHashCode() { return index; }
		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
	}

	public struct NetworkViewID
	{
		internal int id;
		public override string ToString() { return "AllocatedID: " + id; }
	}

	public struct NetworkMessageInfo
	{
		public double timestamp { get; internal set; }
		public NetworkPlayer sender { get; internal set; }
		public NetworkView networkView { get; internal set; }
	}

	public class BitStream
	{
		public bool isWriting { get; internal set; }
		public bool isReading { get { return !isWriting; } }
	}

	public class HostData
	{
		public bool useNat;
		public string gameType;
		public string gameName;
		public int connectedPlayers;
		public int playerLimit;
		public string[] ip;
		public int port;
		public bool passwordProtected;
		public string comment;
		public string guid;
	}

	public class NetworkView : Behaviour
	{
		public NetworkViewID viewID { get; set; }
		public Component observed { get; set; }
		public NetworkStateSynchronization stateSynchronization { get; set; }
		public void RPC(string name, RPCMode mode, params object[] args) { throw new NotImplementedException("RPCs come with the networking issue"); }
		public void RPC(string name, NetworkPlayer target, params object[] args) { throw new NotImplementedException("RPCs come with the networking issue"); }
	}

	public static class Network
	{
		public static string natFacilitatorIP { get; set; } = "127.0.0.1";
		public static int natFacilitatorPort { get; set; } = 50005;
		public static NetworkPlayer[] connections { get { return new NetworkPlayer[0]; } }
		public static NetworkPlayer player { get { return new NetworkPlayer(); } }
		public static bool isServer { get { return false; } }
		public static bool isClient { get { return false; } }
		public static NetworkPeerType peerType { get { return NetworkPeerType.Disconnected; } }
		public static void InitializeSecurity() { }
		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat) { throw new NotImplementedException("networking comes with the networking issue"); }
		public static NetworkConnectionError Connect(HostData hostData) { throw new NotImplementedException("networking comes with the networking issue"); }
		public static NetworkConnectionError Connect(string ip, int remotePort) { throw new NotImplementedException("networking comes with the networking issue"); }
		/// <summary>Not connected to anything yet, so there is nothing to close.</summary>
		public static void Disconnect() { }
		public static void Disconnect(int timeout) { }
	}

	public static class MasterServer
	{
		public static string ipAddress { get; set; } = "127.0.0.1";
		public static int port { get; set; } = 23466;
		public static void RegisterHost(string gameTypeName, string gameName, string comment) { throw new NotImplementedException("the master server comes with the networking issue"); }
		public static void UnregisterHost() { }
		public static void RequestHostList(string gameTypeName) { throw new NotImplementedException("the master server comes with the networking issue"); }
		public static HostData[] PollHostList() { throw new NotImplementedException("the master server comes with the networking issue"); }
		public static void ClearHostList() { }
	}
}
