/*
 * Test component: it logs in to PRIDALINNetwork with this machine's IPv4 address as the user id,
 * subscribes to every network event it lists, and appends a line of text for each one to a string
 * that OnGUI draws as a label.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Net;

[PRIDALINAuthor("Sample Author")]
public class TestNetworkTest : MonoBehaviour {

	string userID;
	string friendId;
	int counter = 0;
	bool isServer;
	string printedGUI;

	/// <summary>
	/// Returns the first IPv4 address in the host's DNS entry, or an empty string if the entry has
	/// none. IPv6 addresses are skipped.
	/// </summary>
	public string LocalIPAddress()

	{
		IPHostEntry host;
		
		string localIP = string.Empty;
		
		host = Dns.GetHostEntry(Dns.GetHostName());
		
		foreach (IPAddress ip in host.AddressList)
			
		{
			
			if (ip.AddressFamily == AddressFamily.InterNetwork)
				
			{
				
				localIP = ip.ToString();
				
				break;
				
			}
			
		}
		return localIP;
	}

	// Use this for initialization
	void Start () {

		userID = LocalIPAddress();

		// Init is called before Login, and both come before the handlers are attached in
		// EventHandler.
		PRIDALINNetwork.Instance.Init();
		PRIDALINNetwork.Instance.Login(userID);

		EventHandler();
		if(isServer)
			PRIDALINNetwork.Instance.SendRequestToPlay(2,new string []{"192.168.10.31","192.168.10.35","192.168.10.33","192.168.10.32"},"Level Data" );
	}

	/// <summary>
	/// //// ---------------- Time Test -> To Init Host at Same Time
	/// </summary>
	void TimeTest()
	{
		counter++;
		print("Time.fixtime A"+ Time.fixedTime);
		// Schedules itself again while counter is below 10, which caps the number of runs.
		if(counter<10)
		Invoke("TimeTest",-1);

	}
	void StartMatchMaker()
	{
		PRIDALINNetwork.Instance.StartMatchMaker(2,6,"ABC");
	}



	void EventHandler()
	{
	

		PRIDALINNetwork.Instance.eventOnServerInitialized += ()=>{ printGUI("Server Started "+Network.player.externalIP);};
		
		PRIDALINNetwork.Instance.eventOnConnectedToServer += ()=> {printGUI("Connected To Server");};
		

		PRIDALINNetwork.Instance.eventOnPlayerConnected += (NetworkPlayer player)=> {printGUI("Player Connected :"+ player.ipAddress);};

		
		PRIDALINNetwork.Instance.eventOnPlayerDisconnected += (NetworkPlayer player)=> {printGUI("Player Disconnected :"+ player.ipAddress);};

		// Every incoming game request is accepted by connecting straight away. The log shows only
		// the first host IP and the port.
		PRIDALINNetwork.Instance.onReceivedGameRequest += (PlayerHost playerHost)=> { 
			
			string requesterLoginId = playerHost.loginId;
			printedGUI +=   "Got Request From "+requesterLoginId+"\n";
			printedGUI +=   "I accepted requested sent by "+requesterLoginId+ " || "+ playerHost.hostData.ip[0]+","+playerHost.hostData.port+ "\n";
			
			playerHost.Connect();
		};


		PRIDALINNetwork.Instance.onSentRequestTimeOutReached += ()=> {printGUI("Time Out");};

		PRIDALINNetwork.Instance.onGameStarted += (playerCount)=> {printGUI("Game Started with "+ playerCount + " Players");};

		PRIDALINNetwork.Instance.eventOnFailedToConnect += (error)=> {printGUI(error.ToString());};
		
		PRIDALINNetwork.Instance.receivedPlayerInMatchMakingOrRequest += (playerMetaData)=> { printGUI("Connected "+ playerMetaData.PlayerID+" , "+ playerMetaData.networkPlayer.ipAddress+":"+playerMetaData.networkPlayer.port);};

		PRIDALINNetwork.Instance.receivedAllPlayersData += ()=> {printGUI("Received All Players Data. Now it is safe to use friends data");};
		
		PRIDALINNetwork.Instance.matchMakingFailed += ()=>{ printGUI("Matchmaking Failed"); };

		PRIDALINNetwork.Instance.onRequestAbortedOrFailedAtServer += ()=> {printGUI("On Request Aborted Or Failed At Server");};
	}

	/// <summary>
	/// Only appends. The label keeps growing for as long as the component lives.
	/// </summary>
	void printGUI(string data)
	{
		printedGUI += data +"\n";
	}

	void OnGUI()
	{
		GUILayout.Label(printedGUI);
	}
}
