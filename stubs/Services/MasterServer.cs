// Stand-in for the engine maker's master server: hosts register under a game type with their name,
// comment and game port; clients ask for the hosts of a game type. A host is dropped when it
// unregisters or its connection closes. Listens on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Services
{
	public sealed class MasterServer : IDisposable
	{
		sealed class Host
		{
			internal string type, name, comment, ip;
			internal int port;
		}

		readonly TcpListener listener;
		readonly Dictionary<int, Host> hosts = new Dictionary<int, Host>();
		int lastGuid;

		public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

		public MasterServer(int port = 23466)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						TcpClient client = listener.AcceptTcpClient();
						new Thread(() => Serve(client)) { IsBackground = true }.Start();
					}
				}
				catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { }
			}) { IsBackground = true }.Start();
		}

		void Serve(TcpClient client)
		{
			int guid = Interlocked.Increment(ref lastGuid);
			string ip = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
			using (client)
			{
				BinaryReader r = new BinaryReader(client.GetStream());
				BinaryWriter w = new BinaryWriter(client.GetStream());
				try
				{
					while (true)
					{
						byte kind = r.ReadByte();
						if (kind == 1)
						{
							Host host = new Host { type = r.ReadString(), name = r.ReadString(), comment = r.ReadString(), ip = ip, port = r.ReadInt32() };
							lock (hosts) hosts[guid] = host;
						}
						else if (kind == 2) lock (hosts) hosts.Remove(guid);
						else
						{
							string type = r.ReadString();
							KeyValuePair<int, Host>[] list;
							lock (hosts) list = hosts.Where(h => h.Value.type == type).OrderBy(h => h.Key).ToArray();
							w.Write(list.Length);
							foreach (var (_, h) in list)
							{
								// Each listed host carries only its name, comment, address and
								// port, whereas the engine's own master server also reports player
								// count and limit, a password flag, NAT use and a GUID for each
								// host.
								w.Write(h.name); w.Write(h.comment); w.Write(h.ip); w.Write(h.port);
							}
							w.Flush();
						}
					}
				}
				catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
				finally { lock (hosts) hosts.Remove(guid); }
			}
		}

		public void Dispose() { listener.Stop(); }
	}
}
