/*
 * Test harness for PRIDALINMultiplayerSocialManager. Start calls Init, and Init's callback runs
 * LaterCode, which starts a login for the chosen account and attaches the login and friends
 * handlers. After login, Self holds the signed-in user. Once friends load successfully, scores are
 * requested and OnGUI lists the friends. Update maps single key presses to social calls such as
 * creating a group, uploading a score, inviting friends, bragging and searching users.
 */
using UnityEngine;
using PRIDALIN;

public class TestPRIDALINMultiplayerSocialManager : MonoBehaviour {

    public PRIDALINMultiplayerSocialManager.Account accountToLoginWith;
    public Texture2D textureToUploadReadable;
    public bool useElteTixLogin = true;
    PRIDALINUserEnvelope Self = null;
    bool friendsLoaded = false;
    Vector2 scroll;

    void Start()
    {
        // All handlers are attached in LaterCode, so they exist only after Init has invoked this
        // callback.
        PRIDALINMultiplayerSocialManager.Instance.Init(1, string.Empty, () => { LaterCode(); }
           , PRIDALINMultiplayerSocialManager.InvitationType.Challenge);
    }

    void LaterCode()
    {
        if (accountToLoginWith == PRIDALINMultiplayerSocialManager.Account.Facebook)
        {
            // Facebook login waits for onFBInitComplete. The Eltetix login below is sent
            // immediately with fixed credentials.
            PRIDALINMultiplayerSocialManager.Instance.onFBInitComplete += () => { Debug.Log("Init Done"); PRIDALINMultiplayerSocialManager.Instance.Login(PRIDALINMultiplayerSocialManager.Account.Facebook, null, null); };
        }
        else if (accountToLoginWith == PRIDALINMultiplayerSocialManager.Account.Eltetix)
        {
            PRIDALINMultiplayerSocialManager.Instance.Login(PRIDALINMultiplayerSocialManager.Account.Eltetix, "demo_user", "YOUR_PASSWORD");
        }


        PRIDALINMultiplayerSocialManager.Instance.onLoginFailed += (error) =>
        {             // All Events of Multiplayer Social Manager Should be handle after calling Init method.
            print(error);
        };

        // Self stays null until this handler runs.
        PRIDALINMultiplayerSocialManager.Instance.onLoginSuccessfully += () =>
        {
            Debug.Log("Login Done : " + PRIDALINMultiplayerSocialManager.Instance.Self.UserName);
            Self = PRIDALINMultiplayerSocialManager.Instance.Self;
        };

        PRIDALINMultiplayerSocialManager.Instance.onLoadedFriendsData += (success) =>
        {
            Debug.Log("Friends Data Loaded? " + success);
            if (success)
            {
                friendsLoaded = true;
                // Scores are requested only after friends data loads successfully.
                PRIDALINMultiplayerSocialManager.Instance.LoadScores((score, _success) =>
                {
                    Debug.Log("Loaded LoadScores? " + _success);
                });
            }
        };
    }


    void Update()
    {

        if (InputX.GetKeyDown(KeyCode.C))
        {
            PRIDALINMultiplayerSocialManager.Instance.CreateGroup("The Real Players", (formattedResponse, success) =>
                {
                    print("Success ? " + success + " Res :" + formattedResponse);
                });
        }

        if (InputX.GetKeyDown(KeyCode.Return))
        {
            // Uploads a score string built from the frame number. For example, frame 300 gives
            // "L1:300".
            PRIDALINMultiplayerSocialManager.Instance.UploadScore("L1:" + Time.frameCount,
            (success) =>
            {
                Debug.Log("Scores Uploaded ? " + success);
            });
        }

        if (InputX.GetKeyDown(KeyCode.Space))
        {
            PRIDALINMultiplayerSocialManager.Instance.RefreshMyAndFriendsScores();
        }

        if (InputX.GetKeyDown(KeyCode.R))
        {
            PRIDALINMultiplayerSocialManager.Instance.InviteFriends("Play with me!!", "Play game with me!!", (success) =>
            {
                Debug.Log("Friends Request Send? " + success);
            });
        }

        //Brag...
        if (InputX.GetKeyDown(KeyCode.B))
        {
            PRIDALINMultiplayerSocialManager.Instance.BragOnFacebook("Compete my Score 1444 xps", "Beat my score!");
        }


        if (InputX.GetKeyDown(KeyCode.O))
        {
            // Passes Self, which is still null if login has not succeeded.
            PRIDALINMultiplayerSocialManager.Instance.PostBragStory(Self, "lantetor:defeated");
        }

        if (InputX.GetKeyDown(KeyCode.S))//Search our user..
        {
            PRIDALINMultiplayerSocialManager.Instance.SearchUsers("pridalin", (userList) =>
              {
                  // A null list goes to the failure branch.
                  if (userList != null)
                  {
                      for (int i = 0; i < userList.Length; i++)
                      {
                          Debug.Log(userList[i].FullName);
                      }
                  }
                  else
                  {
                      print("SearchUsers is null");
                  }
              });
        }

    }

    void OnGUI()
    {
        // Uses Self's fields whenever the manager reports a login.
        if (PRIDALINMultiplayerSocialManager.Instance.isLoggedIn)
        {
            GUILayout.Label("---" + Self + "-------- Me : " + Self.FullName + " --------------");
            GUILayout.Label(Self.FullName);
            GUILayout.Label("Score : " + Self.Score);
            GUILayout.Box(Self.ProfilePicture);
            GUILayout.Label("-------------------------");
            GUILayout.Space(10);
        }

        if (friendsLoaded)
        {
            // Width is 0.7 of the screen height. For example, a 1080-pixel-high screen gives a
            // 756-pixel-wide list.
            scroll = GUILayout.BeginScrollView(scroll, GUILayout.Width(Screen.height * 0.7f));
            for (int i = 0; i < PRIDALINMultiplayerSocialManager.Instance.listOfFriends.Count; i++)
            {
                PRIDALINUserEnvelope friend = PRIDALINMultiplayerSocialManager.Instance.listOfFriends[i];

                GUILayout.Label("---------------------------");
                GUILayout.Label(friend.FullName);
                GUILayout.Label("Score : " + friend.Score);
                GUILayout.Box(friend.ProfilePicture, GUILayout.Width(100));
            }

            GUILayout.EndScrollView();
        }
    }
}
