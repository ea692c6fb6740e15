using UnityEngine;
using PRIDALIN;

/// <summary>
/// Sample caller of PRIDALINNetwork beside TestNetworkTest: starts the social manager, logs in as
/// loginId when set (so two players on one machine differ), and on keys: I sends a request to play
/// to friendLoginId (this machine's TestNetworkTest id when empty), M starts matchmaking, A aborts
/// the sent request, X aborts matchmaking, C cancels a received request.
/// </summary>
public class TestNetworkCaller : MonoBehaviour {

	public string loginId;
	public string friendLoginId;
	public string extraData = "Level Data";

	void Awake () {
		PRIDALINMultiplayerSocialManager.Instance.Init(1, string.Empty, () => {}, PRIDALINMultiplayerSocialManager.InvitationType.Challenge);
	}

	void Update () {
		PRIDALINNetwork network = PRIDALINNetwork.Instance;
		if(!string.IsNullOrEmpty(loginId) && network.currentPlayerID != loginId)
			network.Login(loginId);

		if(InputX.GetKeyDown(KeyCode.I))
		{
			string friend = string.IsNullOrEmpty(friendLoginId) ? GetComponent<TestNetworkTest>().LocalIPAddress() : friendLoginId;
			print("Request to play sent to " + friend + " ? " + network.SendRequestToPlay(2, new string[]{ friend }, extraData));
		}
		if(InputX.GetKeyDown(KeyCode.M))
			print("Matchmaking started ? " + network.StartMatchMaker(2, 2, extraData));
		if(InputX.GetKeyDown(KeyCode.A))
			network.AbortSentRequest();
		if(InputX.GetKeyDown(KeyCode.X))
			network.AbortMatchMakinProcess();
		if(InputX.GetKeyDown(KeyCode.C))
			network.CancelReceivedRequest();
	}
}
