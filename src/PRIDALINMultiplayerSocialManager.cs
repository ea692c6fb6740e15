using System;
using System.Collections;
using System.Collections.Generic;
using ANMiniJSON;
using Facebook;
using PRIDALIN;
using UnityEngine;

/// <summary>
/// The social side of the framework: sign-in (own account or Facebook), friends, scores,
/// groups, invitations and the server addresses the game's web service hands out. One kept
/// instance, made on first use.
/// </summary>
public class PRIDALINMultiplayerSocialManager : MonoBehaviour
{
	public enum Account
	{
		Guest,
		Eltetix,
		Facebook
	}

	/// <summary>
	/// Where the server addresses are looked up; PRIDALINNetwork re-reads the addresses when it
	/// changes.
	/// </summary>
	public enum ServerLookUpMode
	{
		WebService
	}

	public enum InvitationType
	{
		Challenge
	}

	static PRIDALINMultiplayerSocialManager instance;

	/// <summary>
	/// Made on first access on a GameObject of its own, kept across level loads and hidden in
	/// the hierarchy, as PRIDALINNetwork's instance is.
	/// </summary>
	public static PRIDALINMultiplayerSocialManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject managerGameObject = new GameObject("PRIDALINMultiplayerSocialManager");
				instance = managerGameObject.AddComponent<PRIDALINMultiplayerSocialManager>();
				DontDestroyOnLoad(managerGameObject);
				managerGameObject.hideFlags = HideFlags.HideInHierarchy;
			}
			return instance;
		}
	}

	/// <summary>
	/// The game's web service; a setting (WEB_SERVICE_URL), pointing at this machine unless set.
	/// </summary>
	public static string WebServiceURL = Environment.GetEnvironmentVariable("WEB_SERVICE_URL") ?? "http://127.0.0.1:8735/";

	/// <summary>
	/// Set by the game; GameOverLeaderBoardController sets it to false.
	/// </summary>
	public static bool isMultiplayerGame;

	bool initDone;
	Dictionary<string, object> serverData;
	int pendingCalls;

	/// <summary>
	/// True once the web service's server data has come in.
	/// </summary>
	public static bool isInitDone
	{
		get { return instance != null && instance.initDone; }
	}

	/// <summary>
	/// "host:port" of the master server.
	/// </summary>
	public static string MasterServerAddress
	{
		get { return (string)Instance.serverData["MasterServer"]; }
	}

	/// <summary>
	/// "host:port" of the NAT facilitator.
	/// </summary>
	public static string FacilitatorAddress
	{
		get { return (string)Instance.serverData["Facilitator"]; }
	}

	public Action onFBInitComplete;
	/// <summary>
	/// Called with false when the Facebook overlay hides the game and true when it shows again.
	/// </summary>
	public Action<bool> onFBHideUnity;
	public Action onLoginSuccessfully;
	public Action<string> onLoginFailed;
	public Action<bool> onLoadedFriendsData;
	public Action<ServerLookUpMode> onServerDataChanged;

	public bool isLoggedIn
	{
		get { return Self != null; }
	}

	public PRIDALINUserEnvelope Self { get; private set; }

	public List<PRIDALINUserEnvelope> listOfFriends = new List<PRIDALINUserEnvelope>();

	public string GameID { get; private set; }

	public string UserID
	{
		get { return Self == null ? null : Self.UserName; }
	}

	/// <summary>
	/// Facebook starts with the manager, after the Start that made it, so whoever made it can
	/// hook onFBInitComplete first.
	/// </summary>
	void Start()
	{
		FB.Init(delegate { if (onFBInitComplete != null) onFBInitComplete(); }, delegate(bool isUnityShown) { if (onFBHideUnity != null) onFBHideUnity(isUnityShown); });
	}

	/// <summary>
	/// Sets the game and asks the web service for the server data; onInitDone runs at once so
	/// the caller can hook the other events before anything comes back.
	/// </summary>
	public void Init(int gameIndexID, string gameNameID, Action onInitDone, InvitationType invitationType)
	{
		GameID = gameIndexID.ToString();
		Call("GetServerData", (result, error) =>
		{
			if (error != null)
			{
				Debug.LogError("Server data: " + error);
				return;
			}
			serverData = (Dictionary<string, object>)Json.Deserialize(result);
			initDone = true;
			if (onServerDataChanged != null) onServerDataChanged(ServerLookUpMode.WebService);
		}, "GameID", GameID);
		onInitDone();
	}

	/// <summary>
	/// Facebook signs in the device's account; own accounts are checked by the web service,
	/// which makes the account on its first sign-in.
	/// </summary>
	public void Login(Account account, string userName, string password)
	{
		if (account != Account.Facebook)
		{
			SignIn(userName, password, userName);
			return;
		}
		FB.Login("public_profile,user_friends", result =>
		{
			if (!FB.IsLoggedIn)
			{
				if (onLoginFailed != null) onLoginFailed(result.Error ?? "Facebook login cancelled");
				return;
			}
			FB.API("/me", HttpMethod.GET, me => SignIn(FB.UserId, string.Empty, (string)((Dictionary<string, object>)Json.Deserialize(me.Text))["name"]));
		});
	}

	void SignIn(string userName, string password, string fullName)
	{
		Call("Login", (result, error) =>
		{
			if (error != null)
			{
				if (onLoginFailed != null) onLoginFailed(error);
				return;
			}
			Self = new PRIDALINUserEnvelope(userName);
			if (onLoginSuccessfully != null) onLoginSuccessfully();
			LoadFriendsData();
		}, "UserName", userName, "Password", password, "FullName", fullName);
	}

	public void Logout()
	{
		FB.Logout();
		Self = null;
		listOfFriends.Clear();
	}

	/// <summary>
	/// Facebook friends (own accounts have none); onLoadedFriendsData once their data, their
	/// scores and the player's are in.
	/// </summary>
	public void LoadFriendsData()
	{
		if (Self.accountType != Account.Facebook)
		{
			listOfFriends.Clear();
			StartCoroutine(FriendsLoaded());
			return;
		}
		FB.API("/me/friends", HttpMethod.GET, result =>
		{
			if (result.Error != null)
			{
				if (onLoadedFriendsData != null) onLoadedFriendsData(false);
				return;
			}
			listOfFriends.Clear();
			foreach (object friend in (List<object>)((Dictionary<string, object>)Json.Deserialize(result.Text))["data"])
				listOfFriends.Add(new PRIDALINUserEnvelope((string)((Dictionary<string, object>)friend)["id"]));
			StartCoroutine(FriendsLoaded());
		});
	}

	IEnumerator FriendsLoaded()
	{
		while (pendingCalls > 0) yield return null;
		if (onLoadedFriendsData != null) onLoadedFriendsData(true);
	}

	/// <summary>
	/// The player's score in this game.
	/// </summary>
	public void LoadScores(Action<string, bool> onLoaded)
	{
		LoadScoresGeneric(UserID, (score, success) =>
		{
			if (success) Self.Score = score;
			onLoaded(score, success);
		});
	}

	/// <summary>
	/// A user's score in this game ("0" before any upload), or the error.
	/// </summary>
	public void LoadScoresGeneric(string userName, Action<string, bool> onLoaded)
	{
		Call("GetScore", (result, error) => onLoaded(error ?? (string)((Dictionary<string, object>)Json.Deserialize(result))["Score"], error == null), "GameID", GameID, "UserName", userName);
	}

	/// <summary>
	/// Facebook users get their name and picture from Facebook, own accounts their name from
	/// the web service.
	/// </summary>
	public void LoadEnvelopDataInBackground(PRIDALINUserEnvelope envelope)
	{
		if (envelope.accountType == Account.Facebook)
		{
			FB.API("/" + envelope.UserName, HttpMethod.GET, result =>
			{
				if (result.Error == null) envelope.FullName = (string)((Dictionary<string, object>)Json.Deserialize(result.Text))["name"];
			});
			FB.API("/" + envelope.UserName + "/picture", HttpMethod.GET, result =>
			{
				envelope.ProfilePicture = result.Texture;
				envelope.profilePictureLoaded = result.Texture != null;
			});
		}
		else if (envelope.accountType == Account.Eltetix)
		{
			Call("GetUserData", (result, error) =>
			{
				if (error == null) envelope.FullName = (string)((Dictionary<string, object>)Json.Deserialize(result))["FullName"];
			}, "UserName", envelope.UserName);
		}
	}

	public void UploadScore(string score, Action<bool> onUploaded)
	{
		Call("UploadScore", (result, error) =>
		{
			if (error == null) Self.Score = score;
			onUploaded(error == null);
		}, "GameID", GameID, "UserName", UserID, "Score", score);
	}

	public void RefreshMyAndFriendsScores()
	{
		List<PRIDALINUserEnvelope> users = new List<PRIDALINUserEnvelope>(listOfFriends);
		if (Self != null) users.Add(Self);
		foreach (PRIDALINUserEnvelope user in users)
			LoadScoresGeneric(user.UserName, (score, success) =>
			{
				if (success) user.Score = score;
			});
	}

	/// <summary>
	/// The player makes the group and is its admin; onCreated gets the group as JSON.
	/// </summary>
	public void CreateGroup(string groupName, Action<string, bool> onCreated)
	{
		Call("CreateGroup", (result, error) => onCreated(error ?? result, error == null), "GameID", GameID, "GroupName", groupName, "UserName", UserID);
	}

	public void InviteFriends(string title, string message, Action<bool> onSent)
	{
		FB.AppRequest(message, null, null, null, null, string.Empty, title, result => onSent(result.Error == null));
	}

	public void SendInviteNotification(string[] friendLoginIds)
	{
		Call("SendInviteNotification", (result, error) => Debug.Log("Invite notification: " + (error ?? result)), "GameID", GameID, "UserName", UserID, "To", string.Join(",", friendLoginIds));
	}

	public void BragOnFacebook(string message, string title)
	{
		FB.Feed(string.Empty, string.Empty, title, message, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, result => Debug.Log("Brag: " + (result.Error ?? result.Text)));
	}

	/// <summary>
	/// Posts the Open Graph story "namespace:action" about user.
	/// </summary>
	public void PostBragStory(PRIDALINUserEnvelope user, string action)
	{
		FB.API("/me/" + action + "?profile=" + user.UserName, HttpMethod.POST, result => Debug.Log("Story: " + (result.Error ?? result.Text)));
	}

	/// <summary>
	/// Users whose name or full name holds the query; null when the search fails.
	/// </summary>
	public void SearchUsers(string query, Action<PRIDALINUserEnvelope[]> onFound)
	{
		Call("SearchUsers", (result, error) =>
		{
			if (error != null)
			{
				onFound(null);
				return;
			}
			List<PRIDALINUserEnvelope> found = new List<PRIDALINUserEnvelope>();
			foreach (Dictionary<string, object> user in (List<object>)Json.Deserialize(result))
				found.Add(new PRIDALINUserEnvelope((string)user["UserName"]) { FullName = (string)user["FullName"] });
			onFound(found.ToArray());
		}, "Query", query);
	}

	/// <summary>
	/// Calls a web service method with name and value pairs; done gets its JSON result, or the
	/// error.
	/// </summary>
	void Call(string method, Action<string, string> done, params string[] data)
	{
		PRIDALINRequestBuilder request = new PRIDALINRequestBuilder(PRIDALINRequestBuilder.Format.XML, method);
		for (int i = 0; i < data.Length; i += 2)
			request.AddData(data[i], data[i + 1]);
		PRIDALINHttpClient client = new PRIDALINHttpClient(WebServiceURL);
		client.SendData(request.EncodeToBytes());
		pendingCalls++;
		client.GetResponse((www, success) =>
		{
			pendingCalls--;
			if (success)
				done(PRIDALINRequestBuilder.GetXMLResult(www.text, method + "Result"), null);
			else
				done(null, PRIDALINRequestBuilder.GetXMLResult(www.text, "faultstring") ?? www.error);
		});
	}
}
