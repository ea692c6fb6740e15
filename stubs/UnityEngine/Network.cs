// Stand-in for the engine's old networking (NetworkView, RPCs, Network, MasterServer). Peers are
// processes on loopback TCP, a server and its clients; the master server is the one in stubs/Services.
// What arrives is handled on the frame loop; while a peer is up or a host list is awaited, frames
// keep to real time so that processes share one clock.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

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

	public struct NetworkPlayer
	{
		internal int index;
		internal string address;
		internal int portNumber;
		public string ipAddress { get { return address ?? "0.0.0.0"; } }
		public string externalIP { get { return ipAddress; } }
		public int port { get { return portNumber; } }
		public override string ToString() { return index.ToString(); }
		public override bool Equals(object other) { return other is NetworkPlayer p && p.index == index; }
		public override int GetHashCode() { return index; }
	}

	/// <summary>No state is synchronised, so no stream or message info is ever made.</summary>
	public struct NetworkMessageInfo { }
	public class BitStream { }

	public class HostData
	{
		public string gameName;
		public string[] ip;
		public int port;
		public string comment;
	}

	public class NetworkView : Behaviour
	{
		/// <summary>Calls the [RPC] methods of that name on this view's object on the peers the mode names; views match by object name.</summary>
		public void RPC(string name, RPCMode mode, params object[] args) { Network.Call(this, name, (int)mode, args); }
	}

	/// <summary>A TCP connection to another peer or to the master server.</summary>
	sealed class Link
	{
		internal readonly TcpClient client;
		internal readonly BinaryReader reader;
		internal NetworkPlayer player;
		internal Link(TcpClient client, NetworkPlayer player)
		{
			this.client = client;
			this.player = player;
			client.NoDelay = true;
			reader = new BinaryReader(client.GetStream());
		}
		internal static Link Open(string host, int port, NetworkPlayer player)
		{
			TcpClient c = new TcpClient();
			try
			{
				if (c.ConnectAsync(host, port).Wait(3000)) return new Link(c, player);
			}
			catch (AggregateException) { }
			c.Dispose();
			return null;
		}
		internal void Send(byte[] bytes)
		{
			try { client.GetStream().Write(bytes, 0, bytes.Length); }
			catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException) { }
		}
		/// <summary>Reads messages on a thread of its own until the connection ends.</summary>
		internal void Listen(Action<BinaryReader> read, Action<NetworkDisconnection> closed)
		{
			new Thread(() =>
			{
				try { while (true) read(reader); }
				catch (EndOfStreamException) { closed(NetworkDisconnection.Disconnected); }
				catch (Exception) { closed(NetworkDisconnection.LostConnection); }
			}) { IsBackground = true }.Start();
		}
		internal static byte[] Bytes(Action<BinaryWriter> write)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			write(w);
			w.Flush();
			return ms.ToArray();
		}
	}

	public static class Network
	{
		const byte Welcome = 1, Refused = 2, Remote = 3;

		sealed class RpcCall
		{
			internal string view, method;
			internal int mode;
			internal object[] args;
		}

		static readonly ConcurrentQueue<(int gen, Action act)> inbox = new ConcurrentQueue<(int, Action)>();
		static readonly List<Link> links = new List<Link>();
		static readonly List<RpcCall> buffered = new List<RpcCall>();
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static double? offset;
		static TcpListener listener;
		static int gen, maxConnections, nextIndex;
		static NetworkPeerType peer;
		static NetworkPlayer me;

		static Network() { Engine.BeforeUpdate += Pump; }

		public static string natFacilitatorIP { get; set; } = "127.0.0.1";
		public static int natFacilitatorPort { get; set; } = 50005;
		public static NetworkPlayer[] connections
		{
			get { return peer == NetworkPeerType.Server || peer == NetworkPeerType.Client ? links.Select(l => l.player).ToArray() : new NetworkPlayer[0]; }
		}
		public static NetworkPlayer player { get { return me; } }
		public static bool isServer { get { return peer == NetworkPeerType.Server; } }
		public static bool isClient { get { return peer == NetworkPeerType.Client; } }
		public static NetworkPeerType peerType { get { return peer; } }

		/// <summary>No encryption over loopback, so there is nothing to set up.</summary>
		public static void InitializeSecurity() { }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			if (peer != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			// The listener binds to loopback only and useNat is ignored, so only processes on this
			// machine can join. Unity listens on all interfaces and can use NAT punchthrough.
			TcpListener l = new TcpListener(IPAddress.Loopback, listenPort);
			try { l.Start(); }
			catch (SocketException) { return NetworkConnectionError.CreateSocketOrThreadFailure; }
			listener = l;
			maxConnections = connections;
			nextIndex = 1;
			peer = NetworkPeerType.Server;
			me = new NetworkPlayer { index = 0, address = "127.0.0.1", portNumber = ((IPEndPoint)l.LocalEndpoint).Port };
			int g = ++gen;
			new Thread(() =>
			{
				try { while (true) { TcpClient c = l.AcceptTcpClient(); Post(g, () => Accepted(c, g)); } }
				catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { }
			}) { IsBackground = true }.Start();
			Post(g, () => SendAll("OnServerInitialized", null));
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(HostData hostData) { return Connect(hostData.ip[0], hostData.port); }
		public static NetworkConnectionError Connect(string ip, int remotePort)
		{
			if (peer != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			peer = NetworkPeerType.Connecting;
			int g = ++gen;
			// Link.Open holds this call for up to three seconds while TCP connects. Unity's
			// Connect returns at once and reports the outcome through later messages.
			Link link = Link.Open(ip, remotePort, new NetworkPlayer { index = 0, address = ip, portNumber = remotePort });
			if (link == null)
			{
				Post(g, () => Failed(NetworkConnectionError.ConnectionFailed));
				return NetworkConnectionError.NoError;
			}
			links.Add(link);
			Listen(link, g);
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect() { Disconnect(200); }
		/// <summary>
		/// The timeout argument is ignored: links close at once, with no wait for a disconnect
		/// notice to reach the peers as in Unity.
		/// </summary>
		public static void Disconnect(int timeout)
		{
			if (peer == NetworkPeerType.Disconnected) return;
			bool connected = peer != NetworkPeerType.Connecting;
			Shutdown();
			if (connected) SendAll("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}

		static void Shutdown()
		{
			gen++;
			listener?.Stop();
			listener = null;
			foreach (Link l in links) l.client.Dispose();
			links.Clear();
			buffered.Clear();
			peer = NetworkPeerType.Disconnected;
			me = new NetworkPlayer();
		}

		static void Failed(NetworkConnectionError error)
		{
			Shutdown();
			SendAll("OnFailedToConnect", error);
		}

		internal static void Post(int g, Action act) { inbox.Enqueue((g, act)); }

		/// <summary>Each frame: keeps to real time while networking, then handles what arrived.</summary>
		static void Pump()
		{
			double real = clock.Elapsed.TotalSeconds;
			if (peer == NetworkPeerType.Disconnected && MasterServer.pending == 0) offset = null;
			else
			{
				if (offset == null || real - Time.time - offset > 0.25) offset = real - Time.time;
				int ms = (int)((Time.time + offset.Value - real) * 1000);
				if (ms > 0) Thread.Sleep(ms);
			}
			while (inbox.TryDequeue(out var item))
				if (item.gen < 0 || item.gen == gen) item.act();
		}

		internal static void SendAll(string message, object arg)
		{
			foreach (GameObject go in Engine.SceneObjects()) Engine.SendToActive(go, message, arg);
		}

		static void Accepted(TcpClient c, int g)
		{
			IPEndPoint at = (IPEndPoint)c.Client.RemoteEndPoint;
			Link link = new Link(c, new NetworkPlayer { index = nextIndex++, address = at.Address.ToString(), portNumber = at.Port });
			if (links.Count >= maxConnections)
			{
				link.Send(Link.Bytes(w => { w.Write(Refused); w.Write((int)NetworkConnectionError.TooManyConnectedPlayers); }));
				c.Dispose();
				return;
			}
			links.Add(link);
			link.Send(Link.Bytes(w => { w.Write(Welcome); WritePlayer(w, link.player); }));
			foreach (RpcCall call in buffered) link.Send(Encode(call));
			Listen(link, g);
			SendAll("OnPlayerConnected", link.player);
		}

		static void Listen(Link link, int g)
		{
			link.Listen(r =>
			{
				byte kind = r.ReadByte();
				if (kind == Welcome)
				{
					NetworkPlayer self = ReadPlayer(r);
					Post(g, () => { peer = NetworkPeerType.Client; me = self; SendAll("OnConnectedToServer", null); });
				}
				else if (kind == Refused)
				{
					NetworkConnectionError error = (NetworkConnectionError)r.ReadInt32();
					Post(g, () => Failed(error));
				}
				else
				{
					RpcCall call = Decode(r);
					Post(g, () => { if (peer == NetworkPeerType.Server) Route(call, link); else Execute(call); });
				}
			}, reason => Post(g, () => Closed(link, reason)));
		}

		static void Closed(Link link, NetworkDisconnection reason)
		{
			if (peer == NetworkPeerType.Connecting) Failed(NetworkConnectionError.ConnectionFailed);
			else if (peer == NetworkPeerType.Client)
			{
				Shutdown();
				SendAll("OnDisconnectedFromServer", reason);
			}
			else if (links.Remove(link))
			{
				link.client.Dispose();
				SendAll("OnPlayerDisconnected", link.player);
			}
		}

		internal static void Call(NetworkView view, string name, int mode, object[] args)
		{
			if (peer != NetworkPeerType.Server && peer != NetworkPeerType.Client)
			{
				Debug.LogError("Can't send RPC function since no connection was started");
				return;
			}
			RpcCall call = new RpcCall { view = view.gameObject.name, method = name, mode = mode, args = args ?? new object[0] };
			byte[] bytes = Encode(call);
			if (peer == NetworkPeerType.Server) { Route(call, null); return; }
			if (mode == (int)RPCMode.All || mode == (int)RPCMode.AllBuffered) Execute(call);
			links[0].Send(bytes);
		}

		/// <summary>On the server: relays a call to the clients it is for, keeps buffered ones, runs it here if it is for the server.</summary>
		static void Route(RpcCall call, Link from)
		{
			RPCMode mode = (RPCMode)call.mode;
			if (mode == RPCMode.OthersBuffered || mode == RPCMode.AllBuffered) buffered.Add(call);
			byte[] bytes = Encode(call);
			foreach (Link l in links.ToArray())
				if (l != from && mode != RPCMode.Server) l.Send(bytes);
			if (from != null || mode != RPCMode.Others && mode != RPCMode.OthersBuffered) Execute(call);
		}

		static void Execute(RpcCall call)
		{
			GameObject go = Engine.SceneObjects().FirstOrDefault(o => o.name == call.view && o.GetComponent<NetworkView>() != null);
			bool found = false;
			foreach (MonoBehaviour mb in go == null ? new MonoBehaviour[0] : go.GetComponents<MonoBehaviour>())
				for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name != call.method || !m.IsDefined(typeof(RPC))) continue;
						found = true;
						// Only the decoded arguments are passed. An RPC method with a trailing
						// NetworkMessageInfo parameter, which Unity fills in, fails the parameter
						// count and is logged as called with the wrong arguments.
						try { m.Invoke(mb, call.args); }
						catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
						catch (Exception e) when (e is ArgumentException || e is TargetParameterCountException) { Debug.LogError("RPC " + call.method + " called with the wrong arguments"); }
					}
			if (!found) Debug.LogError("RPC call failed because the function '" + call.method + "' does not exist in any script attached to'" + call.view + "'");
		}

		static byte[] Encode(RpcCall call)
		{
			return Link.Bytes(w =>
			{
				w.Write(Remote);
				w.Write(call.view);
				w.Write(call.method);
				w.Write(call.mode);
				w.Write(call.args.Length);
				// Only null, string, int and NetworkPlayer arguments are encoded. Any other type
				// that Unity's RPCs carry, such as float or Vector3, throws ArgumentException from
				// the sending call.
				foreach (object a in call.args)
				{
					if (a == null) w.Write((byte)0);
					else if (a is string s) { w.Write((byte)1); w.Write(s); }
					else if (a is int i) { w.Write((byte)2); w.Write(i); }
					else if (a is NetworkPlayer p) { w.Write((byte)3); WritePlayer(w, p); }
					else throw new ArgumentException("RPC arguments of type " + a.GetType().Name + " are not supported");
				}
			});
		}

		static RpcCall Decode(BinaryReader r)
		{
			RpcCall call = new RpcCall { view = r.ReadString(), method = r.ReadString(), mode = r.ReadInt32() };
			call.args = new object[r.ReadInt32()];
			for (int i = 0; i < call.args.Length; i++)
			{
				byte tag = r.ReadByte();
				call.args[i] = tag == 1 ? r.ReadString() : tag == 2 ? r.ReadInt32() : tag == 3 ? ReadPlayer(r) : (object)null;
			}
			return call;
		}

		static void WritePlayer(BinaryWriter w, NetworkPlayer p) { w.Write(p.index); w.Write(p.ipAddress); w.Write(p.port); }
		static NetworkPlayer ReadPlayer(BinaryReader r) { return new NetworkPlayer { index = r.ReadInt32(), address = r.ReadString(), portNumber = r.ReadInt32() }; }
	}

	/// <summary>A client of the master server (stubs/Services): a host registers there while its server runs, others ask for the hosts of a game type.</summary>
	public static class MasterServer
	{
		static Link link;
		static string linkedTo;
		static HostData[] hosts = new HostData[0];
		static bool registered;
		internal static int pending;

		/// <summary>The replies are handled on the frame loop by Network's hook.</summary>
		static MasterServer() { RuntimeHelpers.RunClassConstructor(typeof(Network).TypeHandle); }

		public static string ipAddress { get; set; } = "127.0.0.1";
		public static int port { get; set; } = 23466;

		public static void RegisterHost(string gameTypeName, string gameName, string comment)
		{
			if (!Network.isServer)
			{
				Debug.LogError("It's not possible to register a host until it is running as a server.");
				return;
			}
			registered = true;
			Send(w =>
			{
				w.Write((byte)1);
				w.Write(gameTypeName ?? "");
				w.Write(gameName ?? "");
				w.Write(comment ?? "");
				w.Write(Network.player.port);
			});
		}
		public static void UnregisterHost()
		{
			if (!registered) return;
			registered = false;
			Send(w => w.Write((byte)2));
		}
		public static void RequestHostList(string gameTypeName)
		{
			if (Send(w => { w.Write((byte)3); w.Write(gameTypeName ?? ""); })) pending++;
		}
		public static HostData[] PollHostList() { return hosts; }
		public static void ClearHostList() { hosts = new HostData[0]; }

		static bool Send(Action<BinaryWriter> write)
		{
			string to = ipAddress + ":" + port;
			if (link == null || linkedTo != to)
			{
				link?.client.Dispose();
				link = Link.Open(ipAddress, port, new NetworkPlayer());
				linkedTo = to;
				pending = 0;
				if (link == null)
				{
					Debug.LogError("Failed to connect to the master server at " + to);
					Network.SendAll("OnFailedToConnectToMasterServer", NetworkConnectionError.ConnectionFailed);
					return false;
				}
				Link opened = link;
				opened.Listen(r =>
				{
					HostData[] list = new HostData[r.ReadInt32()];
					for (int i = 0; i < list.Length; i++)
						list[i] = new HostData
						{
							gameName = r.ReadString(), comment = r.ReadString(), ip = new[] { r.ReadString() }, port = r.ReadInt32()
						};
					// A received list only replaces what PollHostList returns, and no
					// OnMasterServerEvent is sent. Unity announces a received host list through
					// that message.
					Network.Post(-1, () => { if (link == opened) { hosts = list; pending = Math.Max(0, pending - 1); } });
				}, reason => Network.Post(-1, () => { if (link == opened) { link = null; pending = 0; } }));
			}
			link.Send(Link.Bytes(write));
			return true;
		}
	}
}
