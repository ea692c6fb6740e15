/*
 * Wraps Unity's legacy Network and MasterServer into a lazily created, scene-persistent singleton
 * that handles friend invites, open matchmaking and string-keyed RPC routing. Once the social
 * manager is initialized and a login ID of at least three characters is set, a background loop
 * polls the master server's host list and raises onReceivedGameRequest when an invite names the
 * local player. A peer that invites or matchmakes starts a server and registers a host whose
 * comment encodes sender, targets and extra data. It then waits for enough connections and
 * broadcasts SendOnGameStarted. Peers exchange login IDs through a buffered RPC into
 * listOfPlayers. nowImPlayingDontDisturbMe gates polling and is cleared by the frame-spread
 * Disconnect coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class PRIDALINNetwork : MonoBehaviour
{
    #region NetworkInitializer
    /// <summary>
    /// Backing field for the singleton; stays null until Instance is first read.
    /// </summary>
    static PRIDALINNetwork instance;
    public static PRIDALINNetwork Instance
    {
        get
        {
            // On first access this creates a hidden GameObject and adds this component plus the
            // NetworkView that every RPC call here goes through, and it survives scene loads.
            // AddComponent runs Awake right away, so the server-change subscription and LoopInit
            // start at this moment.
            if (instance == null)
            {
                GameObject networkGameonject = new GameObject("PRIDALINNetwork");
                instance = networkGameonject.AddComponent<PRIDALINNetwork>();
                networkGameonject.AddComponent<NetworkView>();
                DontDestroyOnLoad(networkGameonject);
                networkGameonject.hideFlags = HideFlags.HideInHierarchy;
            }
            return instance;
        }
    }
    #endregion

    #region NetworkEvents
    /// <summary>
    /// The event fields below are plain public delegates: assigning with = replaces earlier
    /// listeners and += combines them.
    /// </summary>
    public delegate void EventOnConnectedToServer();
    public delegate void EventOnDisconnectedFromServer(NetworkDisconnection info);
    public delegate void EventOnFailedToConnect(NetworkConnectionError error);
    public delegate void EventOnPlayerConnected(NetworkPlayer player);
    public delegate void EventOnPlayerDisconnected(NetworkPlayer player);
    public delegate void EventOnSerializeNetworkView(BitStream stream, NetworkMessageInfo info);
    public delegate void EventOnServerInitialized();
    /// <summary>
    /// At the host the value is Network.connections.Length, which counts clients only: a host with
    /// two clients reports 2, and clients receive that same number through SendOnGameStarted.
    /// </summary>
    public delegate void OnGameStarted(int playersLength); // Success Match Making Event returns number of players
    public delegate void MatchMakingFailed();  // MatchMaking Failed
    public delegate void OnReceivedGameRequest(PlayerHost playerHost);

    public delegate void ReceivedPlayerInMatchMakingOrRequest(PlayerMetaData playerMetaData); // Recieved Player External Match Making Event returns PlayerMetaData
    public delegate void ReceivedAllPlayersData();

    public EventOnConnectedToServer eventOnConnectedToServer;
    public EventOnDisconnectedFromServer eventOnDisconnectedFromServer;
    public EventOnFailedToConnect eventOnFailedToConnect;
    public EventOnPlayerConnected eventOnPlayerConnected;
    public EventOnPlayerDisconnected eventOnPlayerDisconnected;
    public EventOnSerializeNetworkView eventOnSerializeNetworkView;
    public EventOnServerInitialized eventOnServerInitialized;

    /// <summary>
    /// Master server game type, read from the social manager by Init(); used both when registering
    /// hosts and when requesting the host list, so peers only see hosts under the same ID.
    /// </summary>
    string gameID;
    bool logEvents;
    /// <summary>
    /// Set by Login; it is also used as the registered host's game name and as the first '%' field
    /// of the host comment.
    /// </summary>
    string playerLoginID;

    /// <summary>
    /// Filled only by the ReceivePlayerData RPC and emptied by _Disconnect. The local player never
    /// adds itself, so with a host and two clients each peer ends up holding the other two, which
    /// matches TotalPlayerCountInGame of 2.
    /// </summary>
    public List<PlayerMetaData> listOfPlayers = new List<PlayerMetaData>();

    /// <summary>
    /// Keys join GameObject name and method name with '_'; the first registration for a key is kept
    /// and later ones are ignored.
    /// </summary>
    Dictionary<string, ScriptReferenceAndMethod> DictionaryOfRPCListeners = new Dictionary<string, ScriptReferenceAndMethod>();// this will store refrence of an script & method with specific Registered Key it is unique

    void OnApplicationQuit()
    {
        // Calls the teardown directly instead of through the Disconnect coroutine; OnDisable and
        // OnDestroy below do the same.
        MasterServer.UnregisterHost();
        Network.Disconnect();
    }

    void OnDisable()
    {
        MasterServer.UnregisterHost();
        Network.Disconnect();
    }

    void OnDestroy()
    {
        MasterServer.UnregisterHost();
        Network.Disconnect();
    }

    #endregion

    #region Events Methods
    /// <summary>
    /// Unity raises this on a client after Network.Connect succeeds. The client announces its login
    /// ID to the others and is then marked busy, so the background poll stops offering invites.
    /// </summary>
    void OnConnectedToServer()
    {
        if (Network.isClient)
        {
            BroadCastSelf();
        }
        if (eventOnConnectedToServer != null)
        {
            eventOnConnectedToServer();
        }
        nowImPlayingDontDisturbMe = true;
    }

    void OnDisconnectedFromServer(NetworkDisconnection info)
    {
        // The coroutine clears listOfPlayers a few frames later, while the busy flag below is
        // cleared at once and again when _Disconnect finishes.
        Disconnect();

        if (eventOnDisconnectedFromServer != null)
        {
            eventOnDisconnectedFromServer(info);
        }
        nowImPlayingDontDisturbMe = false;
    }

    void OnFailedToConnect(NetworkConnectionError error)
    {
        if (eventOnFailedToConnect != null)
        {
            eventOnFailedToConnect(error);
        }
        Disconnect();
        nowImPlayingDontDisturbMe = false;
    }

    /// <summary>
    /// Called on the server only; listOfPlayers is not touched here, since it is filled by
    /// ReceivePlayerData instead.
    /// </summary>
    void OnPlayerConnected(NetworkPlayer player)
    {
        if (eventOnPlayerConnected != null)
        {
            eventOnPlayerConnected(player);
        }
    }

    void OnPlayerDisconnected(NetworkPlayer player)
    {
        // The entry for this player is not removed from listOfPlayers.
        if (eventOnPlayerDisconnected != null)
        {
            eventOnPlayerDisconnected(player);
        }
    }

    void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
    {
        // The stream is passed straight through; reading and writing it is left entirely to the
        // listener.
        if (eventOnSerializeNetworkView != null)
        {
            eventOnSerializeNetworkView(stream, info);
        }
    }

    /// <summary>
    /// Fires on the host after InitializeServer completes, for both invites and matchmaking. The
    /// host's buffered broadcast is replayed to every client that joins later.
    /// </summary>
    void OnServerInitialized()
    {
        if (Network.isServer)
        {
            BroadCastSelf();
            if (eventOnServerInitialized != null)
            {
                eventOnServerInitialized();
            }
        }
    }
    #endregion
    #region GameInit
    /// <summary>
    /// Obsolete with error set to true, so any call fails to compile.
    /// </summary>
    [System.Obsolete("Init(string _gameid) is deprecated. Use Init() Instead.", true)]
    public void Init(string _gameid)
    {
        gameID = _gameid;
    }
    public void Init()
    {
        // Must run before sending requests or matchmaking, because gameID is used to register and
        // list hosts. The social manager's GameID is read once here and not refreshed.
        gameID = PRIDALINMultiplayerSocialManager.Instance.GameID;
    }
    public void LogEvents(bool doLog)
    {
        // Only gates the matchmaking diagnostic prints; the other print calls ignore it.
        logEvents = doLog;
    }
    #endregion
    #region LoginInit
    public string currentPlayerID
    {
        get { return playerLoginID; }
    }
    public void Login(string _loginID)
    {
        // LoopInit keeps the background poll from starting until this is at least three characters
        // long.
        playerLoginID = _loginID;
    }
    #endregion

    #region Server Switch for Next Version
    void Awake()
    {
        StartCoroutine(LoopInit());
        // Master server and facilitator addresses are applied only when this event fires.
        PRIDALINMultiplayerSocialManager.Instance.onServerDataChanged += SetMasterServerFacilitator;
    }

    IEnumerator LoopInit()
    {
        // Checks once per second. A login of length 2 keeps it waiting; length 3 lets it start the
        // poll.
        while (!PRIDALINMultiplayerSocialManager.isInitDone || playerLoginID == null || playerLoginID.Length < 3)
        {
            yield return new WaitForSeconds(1);
        }
        StartCoroutine(RunCheckRequestInBackGround());
    }

    /// <summary>
    /// Read only by debug builds in SetMasterServerFacilitator, so it must be set before the
    /// server-change event fires to have any effect.
    /// </summary>
    bool useLocalServer;
    public void UseLocalServerOnlyIfDevelopmentBuild()
    {
        useLocalServer = true;
    }
    void SetMasterServerFacilitator(PRIDALINMultiplayerSocialManager.ServerLookUpMode lookUpMode)
    {
        print("Server Changes Received. Switched to LookUp Mode :" + lookUpMode);
        SetMasterServerFacilitator();
    }

    void SetMasterServerFacilitator()
    {
        // Release builds split the social manager's "host:port" strings at ':', with the host in
        // part 0 and the port in part 1. A string with no colon throws IndexOutOfRangeException
        // and a non-numeric port throws FormatException. Debug builds ignore those strings and use
        // the fixed values below.
        if (!Debug.isDebugBuild)
        {
            MasterServer.ipAddress = PRIDALINMultiplayerSocialManager.MasterServerAddress.Split(':')[0];
            MasterServer.port = System.Int32.Parse(PRIDALINMultiplayerSocialManager.MasterServerAddress.Split(':')[1]);

            Network.natFacilitatorIP = PRIDALINMultiplayerSocialManager.FacilitatorAddress.Split(':')[0];
            Network.natFacilitatorPort = System.Int32.Parse(PRIDALINMultiplayerSocialManager.FacilitatorAddress.Split(':')[1]);
        }
        else
        {
            // this CODE SHOULDNT BE USED IN PRODUCTION
            if (useLocalServer)
            {
                MasterServer.ipAddress = "127.0.0.1";
                MasterServer.port = 23466;
                Network.natFacilitatorIP = "127.0.0.1";
                Network.natFacilitatorPort = 50005;
            }
            else
            {
                MasterServer.ipAddress = "192.168.10.31";
                MasterServer.port = 23466;
                Network.natFacilitatorIP = "192.168.10.31";
                Network.natFacilitatorPort = 50005;
            }
        }
    }
    #endregion

    #region SendRequestSection
    /// <summary>
    /// Both counts are of remote peers, excluding the local host, so they compare directly with
    /// Network.connections.Length at the server. Invites store the friend count as the maximum;
    /// matchmaking stores both requested values minus one.
    /// </summary>
    int requestedMinimumPlayers;
    int requestedMaximumPlayers;

    /// <summary>
    /// Same Game Request, this can be used for invite only
    /// </summary>
    /// <param name="minimumPlayers">number of minimum players needed for successfull connection, by default local player is currentplayer so if set to 3, will only need 2 other players</param>
    /// <param name="friendLoginIds">Friends / FB ids you want to send the request</param>
    /// <param name="encodedExtraData">an encoded string, which can be verified by other players</param>
    public bool SendRequestToPlay(int minimumPlayers, string[] friendLoginIds, string encodedExtraData)
    {
        // Example: minimumPlayers 3 with friends a, b, c, d gives a minimum of 2 and a maximum of
        // 4. minimumPlayers 1 becomes 0 and is rejected. A true result only means the coroutine
        // started.
        minimumPlayers--; // reducing 1, bcoz 1 will be from local Player
        int maximumPlayers = friendLoginIds.Length;
        if (minimumPlayers <= 0)
        {
            Debug.LogError("Minimum Players must be more than 1");
            return false;
        }
        if (maximumPlayers == 0)
        {
            Debug.LogError("Enter atleast one friend to send request.");
            return false;
        }

        StartCoroutine(_SendRequestToPlay(minimumPlayers, maximumPlayers, friendLoginIds, encodedExtraData));

        return true;
    }

    IEnumerator _SendRequestToPlay(int minimumPlayers, int maximumPlayers, string[] friendLoginIds, string encodedExtraData)
    {
        // The half-second wait lets the teardown's frame-spread Network.Disconnect finish before
        // the new server starts below.
        Disconnect();
        yield return new WaitForSeconds(0.5f); // wait for network to cleanup

        abortRequest = false;
        // Emit Notification

        requestedMinimumPlayers = minimumPlayers;
        requestedMaximumPlayers = maximumPlayers;
        PRIDALINMultiplayerSocialManager.Instance.SendInviteNotification(friendLoginIds);

        // Builds the host comment as sender%invite%id1$id2%extra: login me, friends a and b, extra
        // x gives me%invite%a$b%x. FromHostMetaData splits on '%' and '$', so IDs and extra data
        // must not contain those characters. A field containing 'matchmaking' makes GetHostType
        // treat the host as matchmaking.
        string gameData = playerLoginID + "%invite%";
        for (int i = 0; i < friendLoginIds.Length; i++)
        {
            gameData = gameData + friendLoginIds[i];
            if (i < friendLoginIds.Length - 1)
            {
                gameData = gameData + "$";
            }
        }
        gameData = gameData + "%" + encodedExtraData;
        Network.InitializeSecurity();
        // The connection limit equals the friend count. The int Random.Range excludes its upper
        // bound, so the port falls in 20000-59999. The last argument requests NAT punchthrough
        // through the facilitator.
        Network.InitializeServer(maximumPlayers, UnityEngine.Random.Range(20000, 60000), true);
        // Registers under the sender's login so recipients polling the same gameID find it.
        MasterServer.RegisterHost(gameID, playerLoginID, gameData);

        StartCoroutine(CheckRequestTimeOut());
    }

    /// <summary>
    /// _Disconnect clears this several frames after any Disconnect call.
    /// </summary>
    public bool nowImPlayingDontDisturbMe; // This will avoid accepting friend request in case some responsive Dev didn't Disconnect and leave app open, but nevertheless need more network stability
    bool abortRequest;

    public void CancelReceivedRequest()
    {
        // Reopens polling at once; the later _Disconnect clears the flag again anyway.
        nowImPlayingDontDisturbMe = false;
        MasterServer.ClearHostList(); // the last list still holds the request, which polling would accept again
        Disconnect();
    }
    /// <summary>
    /// Abort Sent Request
    /// </summary>
    public void AbortSentRequest()
    {
        // The wait loop in CheckRequestTimeOut sees this after its current 3-5 second sleep. The
        // flag suppresses the timeout callback there, but the abort RPC is still sent.
        abortRequest = true;
        Disconnect();
    }

    IEnumerator CheckRequestTimeOut()
    {
        // Polls every 3-5 seconds for about 30 seconds of Time.fixedTime, ending early once every
        // invited friend is connected.
        float timeRequestSent = Time.fixedTime;
        bool success = false;

        while (!success && !abortRequest && Time.fixedTime - timeRequestSent < 30)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 5f));
            if (requestedMaximumPlayers == Network.connections.Length)
            {
                success = true;
            }
        }

        // After the wait, reaching the minimum also counts. With four friends invited and
        // minimumPlayers 3 (stored as 2), two connections start a game of 2 and one connection
        // fails.
        if (requestedMinimumPlayers <= Network.connections.Length)
        {
            success = true;
        }

        if (success)
        {
            // Unregistering stops further recipients from joining. Clients learn the count by RPC,
            // and receivedAllPlayersData fires here only if every peer's data already arrived;
            // otherwise ReceivePlayerData raises it when the last entry lands.
            nowImPlayingDontDisturbMe = true;
            MasterServer.UnregisterHost();
            totalPlayerCountInGame = Network.connections.Length;
            GetComponent<NetworkView>().RPC("SendOnGameStarted", RPCMode.Others, totalPlayerCountInGame);
            onGameStarted(totalPlayerCountInGame);

            if (listOfPlayers.Count == TotalPlayerCountInGame && receivedAllPlayersData != null)
            {
                receivedAllPlayersData();
            }
        }
        else
        {
            // The timeout callback fires only for a real timeout, not an abort. Clients are told
            // either way, and the one-second wait gives that RPC time to go out before this host
            // disconnects.
            if (!abortRequest)
            {
                if (onSentRequestTimeOutReached != null)
                {
                    onSentRequestTimeOutReached();
                }
                else
                {
                    Debug.LogError("Listener not Set for OnGameStarted.");
                }
            }
            GetComponent<NetworkView>().RPC("RemoteOnRequestAbortedOrFailedAtServer", RPCMode.Others, null);
            yield return new WaitForSeconds(1f);
            Disconnect();
        }
    }

    void BroadCastSelf()
    {
        // Buffered, so peers that connect later still receive every earlier broadcast.
        GetComponent<NetworkView>().RPC("ReceivePlayerData", RPCMode.OthersBuffered, this.playerLoginID, Network.player);
    }

    /// <summary>
    /// Entries are appended with no duplicate check, so a repeated broadcast adds another entry. On
    /// a client, totalPlayerCountInGame is still 0 (or an earlier game's value) until
    /// SendOnGameStarted arrives, which repeats this check.
    /// </summary>
    [RPC]
    void ReceivePlayerData(string playerID, NetworkPlayer networkPlr)
    {
        PlayerMetaData newPlayerMetaData = new PlayerMetaData();
        newPlayerMetaData.PlayerID = playerID;
        newPlayerMetaData.networkPlayer = networkPlr;
        listOfPlayers.Add(newPlayerMetaData);

        if (receivedPlayerInMatchMakingOrRequest != null)
            receivedPlayerInMatchMakingOrRequest(newPlayerMetaData);


        if (listOfPlayers.Count == TotalPlayerCountInGame)
        {
            if (receivedAllPlayersData != null)
            {
                receivedAllPlayersData();
            }
        }
    }

    /// <summary>
    /// Runs on clients. The count is stored only when a listener exists. The all-data check is
    /// repeated because player entries may arrive before or after this RPC.
    /// </summary>
    [RPC]
    void SendOnGameStarted(int playersLength)
    {
        if (onGameStarted != null)
        {
            totalPlayerCountInGame = playersLength;
            onGameStarted(playersLength);

            if (listOfPlayers.Count == TotalPlayerCountInGame)
            {
                if (receivedAllPlayersData != null)
                {
                    receivedAllPlayersData();
                }
            }
        }
        else
        {
            Debug.LogError("Listener not Set for OnGameStarted.");
        }
    }

    /// <summary>
    /// Set by the host when a game starts and by clients from SendOnGameStarted; Disconnect does
    /// not reset it.
    /// </summary>
    public int TotalPlayerCountInGame
    {
        get
        {
            return totalPlayerCountInGame;
        }
    }
    public OnGameStarted onGameStarted;
    public OnSentRequestTimeOutReached onSentRequestTimeOutReached;
    public OnRequestAbortedOrFailedAtServer onRequestAbortedOrFailedAtServer;

    public delegate void OnSentRequestTimeOutReached();
    public delegate void OnRequestAbortedOrFailedAtServer();

    /// <summary>
    /// Sent by an inviting host on timeout or abort. Clients tear down first, then notify their
    /// listener.
    /// </summary>
    [RPC]
    void RemoteOnRequestAbortedOrFailedAtServer()
    {
        Disconnect();

        if (onRequestAbortedOrFailedAtServer != null)
        {
            onRequestAbortedOrFailedAtServer();
        }
    }
    #endregion

    #region ReceiveRequestSection

    public OnReceivedGameRequest onReceivedGameRequest;
    /// <summary>
    /// Runs for the rest of the object's life once LoopInit starts it. PollHostList returns the
    /// list fetched by the previous RequestHostList, so each pass checks hosts fetched 2-4 seconds
    /// earlier. The first pass may see an empty or old list.
    /// </summary>
    IEnumerator RunCheckRequestInBackGround()
    {
        yield return new WaitForSeconds(5);
        while (true)
        {
            // Skips the pass while busy, offline, connected to anyone, or hosting.
            if (!nowImPlayingDontDisturbMe && playerLoginID.Length > 1 && Application.internetReachability != NetworkReachability.NotReachable
                && Network.connections.Length == 0 && !Network.isServer)// dont disturb if playing
            {
                HostData[] hostDataList = MasterServer.PollHostList();
                StartCoroutine(HostCheck(hostDataList));
                MasterServer.RequestHostList(gameID);
            }
            yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 4f));
        }
    }

    IEnumerator HostCheck(HostData[] hostList)
    {
        // The loop continues after a match, so several invites in one list each raise the event.
        // Matching is case-insensitive through isRequestedMe. The handler joins by calling Connect
        // on the PlayerHost, which carries this host's data.
        for (int i = 0; i < hostList.Length; i++)
        {
            HostData currHostData = hostList[i];
            string metaData = currHostData.comment;
            if (GetHostType(metaData) == HostType.Request)
            {
                RequestEnvelope reqEnvelop = RequestEnvelope.FromHostMetaData(metaData);
                if (reqEnvelop.isRequestedMe(this.playerLoginID))
                {
                    Disconnect();
                    yield return new WaitForSeconds(0.5f);
                    // Set after the teardown, which clears it, so polling stays off until the
                    // request is answered.
                    nowImPlayingDontDisturbMe = true;
                    PlayerHost plrHost = reqEnvelop.ToPlayerHost();
                    plrHost.hostData = currHostData;
                    if (onReceivedGameRequest != null)
                    {
                        onReceivedGameRequest(plrHost);
                    }
                }
            }

            // Yields at end of frame on roughly one in ten entries, so long lists spread over
            // several frames.
            if (UnityEngine.Random.Range(0, 10) == 0)
            {
                yield return new WaitForEndOfFrame();
            }
        }
    }

    #endregion

    #region MatchMakingSection
    bool abortMatchMaker;

    public MatchMakingFailed matchMakingFailed;

    /// <summary>
    /// Both counts include the local player: minimum 2 and maximum 4 means one to three remote
    /// peers. A true result only means the coroutine started, not that a match was found.
    /// </summary>
    public bool StartMatchMaker(int minimumPlayers, int maximumPlayers, string encodedExtraData)
    {
        if (minimumPlayers <= 1)
        {
            Debug.LogError("Minimum Players must be more than 1");
            return false;
        }

        if (maximumPlayers < minimumPlayers)
        {
            Debug.LogError("Maximum Players shouldn't be less than Minimum Players");
            return false;
        }

        StartCoroutine(_StartMatchMaker(minimumPlayers, maximumPlayers, encodedExtraData));

        return true;
    }

    IEnumerator _StartMatchMaker(int minimumPlayers, int maximumPlayers, string encodeExtraData)
    {
        Disconnect();
        yield return new WaitForSeconds(0.1f); // wait for network to cleanup
        abortMatchMaker = false;

        // Stored minus one so they compare directly with Network.connections.Length at the host.
        requestedMinimumPlayers = minimumPlayers - 1;
        requestedMaximumPlayers = maximumPlayers - 1;
        // Peers only match on equal extra data, so every caller that gives none shares this fixed
        // default.
        if (encodeExtraData == null || encodeExtraData == string.Empty)
        {
            encodeExtraData = "ABC";
        }

        // Marked busy before hosting so the invite poll pauses during matchmaking.
        nowImPlayingDontDisturbMe = true;
        Network.InitializeSecurity();
        Network.InitializeServer(requestedMaximumPlayers, UnityEngine.Random.Range(20000, 60000), true);
        // me%matchmaking%%extra has an empty target field. FromHostMetaData therefore yields
        // requestTo holding one empty string and reads the extra data from field 3.
        MasterServer.RegisterHost(gameID, playerLoginID, playerLoginID + "%matchmaking%%" + encodeExtraData);

        float timeOut = 40;

        // Clears the cached list and waits, with no timeout, until a fresh non-empty one arrives.
        // It may include this peer's own new host, which the login check below excludes.
        MasterServer.ClearHostList();
        MasterServer.RequestHostList(gameID);
        while (MasterServer.PollHostList().Length == 0)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1f));
        }

        HostData[] pollHostList = MasterServer.PollHostList();


        #region Faster Approach

        bool breakLoop = false;
        HostData BestServerHostData = null;
        // Takes the first matchmaking host from another login with identical extra data. It then
        // drops its own server and joins that host as a client instead. A host re-registered as
        // __full__ contains no 'matchmaking', so GetHostType returns None and filled games are
        // skipped.
        for (int i = 0; i < pollHostList.Length && !breakLoop; i++)
        {
            HostData currHostData = pollHostList[i];
            if (GetHostType(currHostData.comment) == HostType.MatchMaking)
            {
                RequestEnvelope reqEnvelop = RequestEnvelope.FromHostMetaData(currHostData.comment);
                if (reqEnvelop.requestFrom != this.playerLoginID && encodeExtraData == reqEnvelop.encodedExtraData)
                {

                    Disconnect();
                    yield return new WaitForSeconds(1f); // Needed, other it wil not accept any incoming connection once, we make connection, we have to switch back to server mode, a bit difficult to do it instantaneously
                    BestServerHostData = currHostData;


                    breakLoop = true;
                }
            }

        }


        if (BestServerHostData != null)
        {
            if (logEvents)
                print("BestServerHostData : " + BestServerHostData.gameName);

            yield return new WaitForSeconds(0.1f);

            // Joining triggers OnConnectedToServer, which broadcasts this login and sets the busy
            // flag. The game start then arrives through the host's SendOnGameStarted RPC.
            Network.Connect(BestServerHostData);
        }
        else
        {
            print("I m BestServerHostData ");
            #region The Original Approach

            // No compatible host was found, so this peer stays host. It checks every 1-2 seconds
            // for up to 40 seconds for requestedMaximumPlayers connections; with maximum 4, three
            // clients end the wait early.
            bool success = false;

            float timeMatchStarted = Time.fixedTime;

            if (logEvents)
                print("Before While : while(!abortMatchMaker && !success && Time.fixedTime - timeMatchStarted < timeOut)");
            while (!abortMatchMaker && !success && Time.fixedTime - timeMatchStarted < timeOut)
            {
                if (logEvents)
                    print("Time.fixedTime - timeMatchStarted " + (Time.fixedTime - timeMatchStarted) + " , " + timeOut);
                if (Network.connections.Length == requestedMaximumPlayers)
                {
                    if (logEvents)
                        print("Success Max Players");
                    success = true;
                }
                else
                    yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 2f));
            }

            // After an abort nothing more runs here, because AbortMatchMakinProcess has already
            // disconnected.
            if (!abortMatchMaker)
            {
                // With minimum 2 and maximum 4, one or two clients at timeout start a game of that
                // size; zero clients fail.
                if (!success && Network.connections.Length >= requestedMinimumPlayers)
                {
                    success = true;
                    if (logEvents)
                        print("Success Min Players");
                }

                if (success)
                {
                    if (logEvents)
                        print("Before MasterServer.UnregisterHost()");
                    MasterServer.UnregisterHost();
                    // Re-registers with a __full__ comment, which GetHostType classifies as None,
                    // so searching peers skip it while the listing stays up.
                    MasterServer.RegisterHost(gameID, playerLoginID, "__full__");
                    totalPlayerCountInGame = Network.connections.Length;
                    GetComponent<NetworkView>().RPC("SendOnGameStarted", RPCMode.Others, totalPlayerCountInGame);
                    onGameStarted(totalPlayerCountInGame);
                    if (logEvents)
                        print("listOfPlayers.Count: " + listOfPlayers.Count + ",TotalPlayerCountInGame : " + TotalPlayerCountInGame);
                    if (listOfPlayers.Count == TotalPlayerCountInGame)
                    {
                        if (receivedAllPlayersData != null)
                        {
                            receivedAllPlayersData();
                        }
                    }
                }
                else
                {
                    if (logEvents)
                        print("Failed");
                    // Clients are told first; after one second the host raises its own listener
                    // and disconnects.
                    GetComponent<NetworkView>().RPC("RemoteMatchMakingFailed", RPCMode.Others, null);


                    yield return new WaitForSeconds(1f);
                    if (matchMakingFailed != null)
                        matchMakingFailed();
                    Disconnect();
                }
            }
            #endregion
        }
        #endregion
    }

    /// <summary>
    /// Clients only raise the event. Their teardown follows from OnDisconnectedFromServer once the
    /// host disconnects.
    /// </summary>
    [RPC]
    void RemoteMatchMakingFailed()
    {
        if (matchMakingFailed != null)
            matchMakingFailed();
    }
    public void AbortMatchMakinProcess()
    {
        // Stops the host's wait loop at its next check and suppresses its failure callback.
        abortMatchMaker = true;

        Disconnect();
    }

    public ReceivedPlayerInMatchMakingOrRequest receivedPlayerInMatchMakingOrRequest;
    /// <summary>
    /// Raised once listOfPlayers.Count equals TotalPlayerCountInGame, by whichever of the start
    /// notification or the last player entry comes second.
    /// </summary>
    public ReceivedAllPlayersData receivedAllPlayersData;

    int totalPlayerCountInGame;
    /// <summary>
    /// Old Approach
    /// </summary>
    /// <param name="encodeExtraData"></param>
    /// <returns></returns>
    IEnumerator MakeMakerProcess(string encodeExtraData)
    {
        // Fetches the host list repeatedly for up to 40 seconds. If another matchmaking host's
        // target list names this login, this peer joins it. Otherwise it collects game names of
        // hosts with equal extra data, up to requestedMaximumPlayers, and re-registers listing
        // them as targets, e.g. me%matchmaking%a$b%extra, so those peers join it.
        float timeOut = 40;
        float timeStarted = Time.fixedTime;
        bool success = false;
        List<string> listOfRelevantHostLoginData = new List<string>();

        bool connected = false;
        while (!success && Time.fixedTime - timeStarted < timeOut && !abortMatchMaker)
        {
            MasterServer.ClearHostList();
            MasterServer.RequestHostList(gameID);
            while (MasterServer.PollHostList().Length == 0)
            {
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1f));
            }

            HostData[] pollList = MasterServer.PollHostList();

            for (int i = 0; i < pollList.Length && !connected; i++)
            {
                HostData currHostData = pollList[i];
                print(currHostData.ip[0] + "," + currHostData.comment);

                if (GetHostType(currHostData.comment) == HostType.MatchMaking && currHostData.gameName != playerLoginID)
                {
                    RequestEnvelope requestEnvelop = RequestEnvelope.FromHostMetaData(currHostData.comment);
                    print(currHostData.ip[0] + " to connect with");
                    // Joining is only attempted while nothing is connected yet, and the collected
                    // list is discarded.
                    if (requestEnvelop.requestTo != null && requestEnvelop.isRequestedMe(this.playerLoginID) && Network.connections.Length == 0)
                    {
                        listOfRelevantHostLoginData.Clear();
                        MasterServer.UnregisterHost();
                        Disconnect();
                        print(" Disconnect to Connect");
                        yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.15f));
                        nowImPlayingDontDisturbMe = true;
                        Network.Connect(currHostData);
                        print(currHostData.ip[0] + " to connected");
                        connected = true;
                        success = true;
                    }
                    else
                    {
                        if (encodeExtraData == requestEnvelop.encodedExtraData)
                        {
                            if (listOfRelevantHostLoginData.Count < requestedMaximumPlayers)
                            {
                                if (!listOfRelevantHostLoginData.Contains(currHostData.gameName))
                                    listOfRelevantHostLoginData.Add(currHostData.gameName);
                            }
                        }
                    }
                }
            }


            // Re-registered each pass with the current target list; collecting the full maximum
            // ends the search.
            if (!connected && listOfRelevantHostLoginData.Count > 0)
            {
                string newMasterServerData = string.Empty;
                newMasterServerData = newMasterServerData + playerLoginID + "%matchmaking%";

                for (int i = 0; i < listOfRelevantHostLoginData.Count; i++)
                {
                    newMasterServerData = newMasterServerData + listOfRelevantHostLoginData[i];
                    if (i < listOfRelevantHostLoginData.Count - 1)
                    {
                        newMasterServerData = newMasterServerData + "$";
                    }
                }
                newMasterServerData = newMasterServerData + "%" + encodeExtraData;
                MasterServer.UnregisterHost();
                MasterServer.RegisterHost(gameID, playerLoginID, newMasterServerData);

                if (listOfRelevantHostLoginData.Count == requestedMaximumPlayers)
                {
                    success = true;
                }
            }
        }

        if (connected)
        {
            connected = false;
        }
        else
        {
            // At the end an exact match with the minimum counts as success, not merely reaching
            // it. Success then waits up to 5 seconds for connections to equal the collected count.
            if (listOfRelevantHostLoginData.Count == requestedMinimumPlayers)
            {
                success = true;
            }

            yield return new WaitForEndOfFrame();

            if (!success)
            {
                yield return new WaitForEndOfFrame();
                if (matchMakingFailed != null)
                    matchMakingFailed();
                listOfRelevantHostLoginData.Clear();
                Disconnect();
            }
            else
            {
                float timeSecondaryWait = Time.fixedTime;
                bool _done = false;
                yield return new WaitForEndOfFrame();
                while (!_done && Time.fixedTime - timeSecondaryWait < 5)
                {
                    yield return new WaitForSeconds(1);
                    if (listOfRelevantHostLoginData.Count == Network.connections.Length)
                    {
                        _done = true;
                    }
                }

                // Starts the game only if every collected peer actually connected; otherwise it
                // reports failure unless aborted and tears down.
                if (listOfRelevantHostLoginData.Count == Network.connections.Length)
                {
                    nowImPlayingDontDisturbMe = true;
                    MasterServer.UnregisterHost();
                    totalPlayerCountInGame = Network.connections.Length;
                    GetComponent<NetworkView>().RPC("SendOnGameStarted", RPCMode.Others, totalPlayerCountInGame);
                    onGameStarted(totalPlayerCountInGame);

                    if (listOfPlayers.Count == TotalPlayerCountInGame)
                    {
                        if (receivedAllPlayersData != null)
                        {
                            receivedAllPlayersData();
                        }
                    }
                }
                else
                {
                    yield return new WaitForEndOfFrame();
                    if (!abortMatchMaker)
                    {
                        if (matchMakingFailed != null)
                            matchMakingFailed();
                    }
                    yield return new WaitForEndOfFrame();
                    listOfRelevantHostLoginData.Clear();
                    Disconnect();
                }
            }
        }
    }
    #endregion

    #region GeneralMethods
    /// <summary>
    /// Substring tests in this order: a comment with both words counts as matchmaking, and so does
    /// an invite whose IDs or extra data contain 'matchmaking'. Null and __full__ give None.
    /// </summary>
    HostType GetHostType(string data)
    {
        if (data == null)
        {
            return HostType.None;
        }
        if (data.Contains("matchmaking"))
        {
            return HostType.MatchMaking;
        }
        else if (data.Contains("invite"))
        {
            return HostType.Request;
        }
        else
        {
            return HostType.None;
        }
    }

    void Disconnect()
    {
        // Returns at once; the work runs over the next frames, and overlapping calls each run
        // their own coroutine.
        StartCoroutine(_Disconnect());
    }

    /// <summary>
    /// The steps are spread across frames in this order: unregister, disconnect, clear players,
    /// then clear nowImPlayingDontDisturbMe. A flag set by the caller right
    /// after Disconnect() is therefore overwritten a few frames later.
    /// </summary>
    IEnumerator _Disconnect()
    {
        // The host listing disappears immediately, but the connection closes one frame later.
        MasterServer.UnregisterHost();

        yield return new WaitForEndOfFrame();
        Network.Disconnect();

        yield return new WaitForEndOfFrame();
        // Entries from the old session stay visible until this step, two frames after the
        // disconnect.
        listOfPlayers.Clear();

        yield return new WaitForEndOfFrame();

        yield return new WaitForEndOfFrame();
        nowImPlayingDontDisturbMe = false;
    }

    public enum HostType { MatchMaking, Request, None }
    #endregion


    #region RPC MESSAGING
    /// <summary>
    /// Sends through this object's single NetworkView. The key is built exactly as AddRPCListener
    /// builds it, so the receiving peer needs a GameObject of the same name: object Board with
    /// method OnMove gives Board_OnMove.
    /// </summary>
    public void SendMessageRPC(string gameObjectName, string methodName, RPCMode rpcMode, string data)
    {
        GetComponent<NetworkView>().RPC("ReceiveRPC", rpcMode, gameObjectName + "_" + methodName, data);
    }
    /// <summary>
    /// A known key whose MethodInfo is null is skipped silently. The method must take exactly one
    /// string, or Invoke throws. An unknown key is logged with each '_' replaced, so Board_OnMove
    /// shows as Board Method :OnMove.
    /// </summary>
    [RPC]
    void ReceiveRPC(string key, string data)
    {
        if (DictionaryOfRPCListeners.ContainsKey(key))
        {
            ScriptReferenceAndMethod scptNMethod = DictionaryOfRPCListeners[key];
            if (scptNMethod.method != null)
            {
                scptNMethod.method.Invoke(scptNMethod.script, new object[] { data });
            }
        }
        else
        {
            Debug.LogError("No Method Registered " + key.Replace("_", " Method :"));
        }
    }

    /// <summary>
    /// GetMethod finds public methods only and throws AmbiguousMatchException for overloaded names.
    /// A non-public or misspelled name stores a null MethodInfo that ReceiveRPC then ignores.
    /// </summary>
    public void AddRPCListener(MonoBehaviour reference, string methodNameInString)
    {
        string key = reference.name + "_" + methodNameInString;
        if (!DictionaryOfRPCListeners.ContainsKey(key))
        {
            MethodInfo method = reference.GetType().GetMethod(methodNameInString);
            DictionaryOfRPCListeners.Add(key, new ScriptReferenceAndMethod(reference, method));
        }
    }

    #endregion
}

public class RPCEventArgs : System.EventArgs
{
    public string data;
    public RPCEventArgs(string _data)
    {
        data = _data;
    }
}

#region Extended RPC Addition
public static class PRIDALINNetworKExtended
{
    /// <summary>
    /// Lets a component call this.AddRPCListener("Method"); reading Instance creates the network
    /// object if it does not exist yet.
    /// </summary>
    public static void AddRPCListener(this MonoBehaviour script, string methodNameInString)
    {
        PRIDALINNetwork.Instance.AddRPCListener(script, methodNameInString);
    }
}

public struct ScriptReferenceAndMethod
{
    public MonoBehaviour script;
    public MethodInfo method;

    public ScriptReferenceAndMethod(MonoBehaviour _script, MethodInfo _mInfo)
    {
        script = _script;
        method = _mInfo;
    }
}
#endregion

public class PlayerMetaData
{
    public string PlayerID;
    public NetworkPlayer networkPlayer;
}
public class PlayerHost
{
    public string loginId;
    public HostData hostData;

    /// <summary>
    /// Needs hostData set first, as HostCheck does before raising the invite event.
    /// </summary>
    public void Connect()
    {
        Network.Connect(hostData);
    }

}

public struct RequestEnvelope
{
    public string requestFrom;
    public string[] requestTo;
    public string encodedExtraData;
    public static RequestEnvelope FromHostMetaData(string data)
    {
        RequestEnvelope reqEnvelop = new RequestEnvelope();
        // me%invite%a$b%x splits into four parts, giving requestFrom me, requestTo a and b, and
        // extra x. The type word in part 1 is not stored. With only two parts, the target array is
        // empty and the extra data is null.
        string[] splitting = data.Split('%');
        reqEnvelop.requestFrom = splitting[0];
        reqEnvelop.requestTo = splitting.Length > 2 ? splitting[2].Split('$') : new string[0];
        reqEnvelop.encodedExtraData = splitting.Length > 3 ? splitting[3] : null;
        return reqEnvelop;
    }

    public PlayerHost ToPlayerHost()
    {
        PlayerHost plrHost = new PlayerHost();
        plrHost.loginId = this.requestFrom;

        return plrHost;
    }

    /// <summary>
    /// Compares whole IDs after ToLower, so case does not matter but partial IDs never match.
    /// </summary>
    public bool isRequestedMe(string myLoginId)
    {
        for (int i = 0; i < requestTo.Length; i++)
        {
            if (requestTo[i].ToLower() == myLoginId.ToLower())
            {
                return true;
            }
        }
        return false;
    }


}
