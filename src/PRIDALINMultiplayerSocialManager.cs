using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The social side of the framework: sign-in (guest, own account or Facebook), friends, scores,
/// groups, invitations and the server addresses the game's web service hands out. One kept
/// instance, made on first use. Only its declarations are here so far; the members that need
/// the web service or Facebook throw NotImplementedException until the social issue fills them.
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
	/// changes. Its modes come with the social issue.
	/// </summary>
	public enum ServerLookUpMode
	{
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
	/// The game's web service; a setting, pointing at this machine unless set.
	/// </summary>
	public static string WebServiceURL = "http://127.0.0.1:8735/";

	/// <summary>
	/// Set by the game; GameOverLeaderBoardController sets it to false.
	/// </summary>
	public static bool isMultiplayerGame;

	public static bool isInitDone
	{
		get { throw new NotImplementedException(); }
	}

	/// <summary>
	/// "host:port" of the master server.
	/// </summary>
	public static string MasterServerAddress
	{
		get { throw new NotImplementedException(); }
	}

	/// <summary>
	/// "host:port" of the NAT facilitator.
	/// </summary>
	public static string FacilitatorAddress
	{
		get { throw new NotImplementedException(); }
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
		get { throw new NotImplementedException(); }
	}

	public PRIDALINUserEnvelope Self
	{
		get { throw new NotImplementedException(); }
	}

	public List<PRIDALINUserEnvelope> listOfFriends
	{
		get { throw new NotImplementedException(); }
	}

	public string GameID
	{
		get { throw new NotImplementedException(); }
	}

	public string UserID
	{
		get { throw new NotImplementedException(); }
	}

	public void Init(int gameIndexID, string gameNameID, Action onInitDone, InvitationType invitationType)
	{
		throw new NotImplementedException();
	}

	public void Login(Account account, string userName, string password)
	{
		throw new NotImplementedException();
	}

	public void LoadFriendsData()
	{
		throw new NotImplementedException();
	}

	public void LoadScores(Action<string, bool> onLoaded)
	{
		throw new NotImplementedException();
	}

	public void LoadScoresGeneric(string userName, Action<string, bool> onLoaded)
	{
		throw new NotImplementedException();
	}

	public void LoadEnvelopDataInBackground(PRIDALINUserEnvelope envelope)
	{
		throw new NotImplementedException();
	}

	public void UploadScore(string score, Action<bool> onUploaded)
	{
		throw new NotImplementedException();
	}

	public void RefreshMyAndFriendsScores()
	{
		throw new NotImplementedException();
	}

	public void CreateGroup(string groupName, Action<string, bool> onCreated)
	{
		throw new NotImplementedException();
	}

	public void InviteFriends(string title, string message, Action<bool> onSent)
	{
		throw new NotImplementedException();
	}

	public void SendInviteNotification(string[] friendLoginIds)
	{
		throw new NotImplementedException();
	}

	public void BragOnFacebook(string message, string title)
	{
		throw new NotImplementedException();
	}

	public void PostBragStory(PRIDALINUserEnvelope user, string action)
	{
		throw new NotImplementedException();
	}

	public void SearchUsers(string query, Action<PRIDALINUserEnvelope[]> onFound)
	{
		throw new NotImplementedException();
	}
}
