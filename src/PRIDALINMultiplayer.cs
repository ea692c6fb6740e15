/*
 * Fetches a group's member list from the web service and turns each member into a user record. The
 * request is wrapped in XML and sent over HTTP. The JSON carried inside the XML reply is parsed
 * asynchronously. Each new PRIDALINUserEnvelope immediately starts background loads of its profile
 * data and score through the social manager singleton.
 */
using System;
using System.Collections.Generic;
using ANMiniJSON;
using System.Linq;
using UnityEngine;

public class PRIDALINGroupEnvelop {

  public string GroupID;
  public string GameID;
  public string GroupName;
  public PRIDALINUserEnvelope[] Members;
  public string AdminUserID;

  /// <summary>
  /// The user ID stored here is a member's UserName, as set in LoadAllMembers.
  /// </summary>
  public bool isMainUserAdmin { get { return AdminUserID == PRIDALINMultiplayerSocialManager.Instance.UserID; } }

  public void LoadAllMembers() {
    var request = new PRIDALIN.PRIDALINRequestBuilder(PRIDALIN.PRIDALINRequestBuilder.Format.XML, "GetAllUserByGroupID");
    request.AddData("GroupID", GroupID);
    var client = new PRIDALIN.PRIDALINHttpClient(PRIDALINMultiplayerSocialManager.WebServiceURL);
    client.SendData(request.EncodeToBytes());
    client.GetResponse((www, success) => {
    if (success) {
    try {
      var listMembers = new List<PRIDALINUserEnvelope>();
      // The JSON text is taken from the GetAllUserByGroupIDResult element of the XML reply.
      var json = PRIDALIN.PRIDALINRequestBuilder.GetXMLResult(www.text, "GetAllUserByGroupIDResult");
      var members = (List<object>)Json.Deserialize(json);
      for (int i = 0; i < members.Count; i++) {
        var member = (Dictionary<string, object>)members[i];
        string username = (string)member["UserName"];
        // ToString makes both a numeric 1 and a string "1" match. If several members match, the
        // last one becomes AdminUserID.
        var isAdmin = member["IsAdmin"].ToString() == "1";
        if (isAdmin) AdminUserID = username;
        listMembers.Add(new PRIDALINUserEnvelope(username));
      }
      // Members is replaced only after every entry parses. If an exception is swallowed,
      // AdminUserID may still have changed while Members keeps its old value.
      Members = listMembers.ToArray();
      listMembers.Clear();
    } catch { }
    }
    });
  }

}

public class PRIDALINUserEnvelope {

  public string FullName = string.Empty;
  public string Email = string.Empty;
  public string UserName;
  public Texture2D ProfilePicture;
  public PRIDALINMultiplayerSocialManager.Account accountType;
  public bool profilePictureLoaded;
  public string Score;
  public string DeviceToken;

  public PRIDALINUserEnvelope(string _userName) {
    UserName = _userName;
    // Account type is inferred from the name: names containing "Guest" are guests, names starting
    // with a non-digit are Eltetix, and all others are Facebook. An empty name throws at
    // UserName[0].
    if (UserName.Contains("Guest")) {
      accountType = PRIDALINMultiplayerSocialManager.Account.Guest;
    } else if (!char.IsDigit(UserName[0])) {
      accountType = PRIDALINMultiplayerSocialManager.Account.Eltetix;
    } else {
      accountType = PRIDALINMultiplayerSocialManager.Account.Facebook;
    }
    // Each construction starts two background requests, so loading a group of five members issues
    // ten.
    PRIDALINMultiplayerSocialManager.Instance.LoadEnvelopDataInBackground(this);
    PRIDALINMultiplayerSocialManager.Instance.LoadScoresGeneric(UserName, (_score, success) => {
      // If the load fails, Score keeps its previous value, which is null on a new envelope.
      if (success) Score = _score;
    });
  }

}
