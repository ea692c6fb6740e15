/*
 * Drives a friends leaderboard on top of the PRIDALIN social manager: it tracks login state,
 * switches between the login and log-out controls, and draws the five best scores among the player
 * and their friends. Friend and self records are decoded into UserEnvelop values, sorted by score
 * and pushed into ScoreViewGroup slots, each a ScoreViewElement bound to child text meshes and a
 * picture material. When friends data loads, the server best and the saved ExtraPower score are
 * merged. A score is uploaded only when it is not below the last known upload.
 */
using System.Collections.Generic;
using UnityEngine;

using System.Collections;

public struct UserEnvelop
{
	public string firstName;
	public Texture2D profilePic;
	public int score;

	public static UserEnvelop Decode(PRIDALINUserEnvelope env)
	{
		UserEnvelop userEnv = new UserEnvelop();

		// Only the first space-separated word is kept, so "Ada King" becomes "Ada"; a null or
		// empty score counts as 0, and any other text goes to int.Parse, which throws if it is not
		// a valid int.
		userEnv.firstName = env.FullName.Split(' ')[0];
		if(env.Score == null || env.Score.Length < 1)
			userEnv.score = 0;
		else
			userEnv.score = int.Parse(env.Score);

		userEnv.profilePic = env.ProfilePicture;

		return userEnv;
	}
}


public class GameOverLeaderBoardController : MonoBehaviour
{
	public const int GameIndexID = 8;
	public const string GameNameID = "CrazySlingShotDeadZombie";
	public ScoreViewGroup scoreViewGrp;

	public GameObject loginGroup;
	public GameObject scoreGroup;
	public GameObject leaderboardbutton;
	public TextMesh username;

    public static GameOverLeaderBoardController Instance = null;

    public GameObject logOutButton; 

	private float lastRefreshtime;

	// Use this for initialization
	public void Start()
	{
        Debug.Log ("Start Call");
        // IAPCreator reaches the controller through this static when it rebinds a new scene.
        Instance = this;
		PRIDALINMultiplayerSocialManager.isMultiplayerGame = false;
		EventHandlers ();

		// The init hooks are only wired while the manager reports it is not initialised; once the
		// Facebook layer finishes, Init runs with this game's index and name and challenge
		// invitations.
		if(!PRIDALINMultiplayerSocialManager.isInitDone)
		{
			PRIDALINMultiplayerSocialManager.Instance.onFBHideUnity = OnHideUnity;
			PRIDALINMultiplayerSocialManager.Instance.onFBInitComplete = delegate {
				PRIDALINMultiplayerSocialManager.Instance.Init (GameIndexID, GameNameID, delegate {
					
				}, PRIDALINMultiplayerSocialManager.InvitationType.Challenge);
			};
		}

		// Builds the score slots from elementObject; ShowScores indexes them, so this has to come
		// first.
		scoreViewGrp.Assign();
	}
    /// <summary>
    /// Runs on a re-enable after new scene objects were assigned, so the slots are rebuilt at the
    /// end from the fresh elementObject list.
    /// </summary>
    public void Me_Reset()
    {
        if (PRIDALINMultiplayerSocialManager.Instance.isLoggedIn) {
            PRIDALINMultiplayerSocialManager.Instance.LoadFriendsData ();
            logOutButton.SetActive(true);
            ShowScores ();
            loginGroup.SetActive (false);
        } else {
            username.gameObject.SetActive(true);
            logOutButton.SetActive(false);
        }
        scoreViewGrp.Assign();
    }

	public void StopShowCorutine()
	{
		StopCoroutine ("RefreshScoreView");
	}

	public void StartShowCorutine()
	{
		if(PRIDALINMultiplayerSocialManager.Instance.isLoggedIn)
		{
			RefreshData();
			StartCoroutine ("RefreshScoreView");
		}
	}

	public void RefreshData()
	{
		// Time.deltaTime is the last frame's length: with lastRefreshtime 0 and a 0.02 s frame, 20
		// > 0.02, so scores are requested and 0.02 is stored.
		if(lastRefreshtime + 20f > Time.deltaTime){
			PRIDALINMultiplayerSocialManager.Instance.RefreshMyAndFriendsScores();		
		}
		lastRefreshtime = Time.deltaTime;
	}

    private void UploadZeroScore()
    {
        PRIDALINMultiplayerSocialManager.Instance.UploadScore("0", delegate (bool success) {
            if (success)
            {

            }
        });
    }
    long lastUploadScore = -1;

    public void UploadScore(long score)
    {
        if (PRIDALINMultiplayerSocialManager.Instance &&
            PRIDALINMultiplayerSocialManager.Instance.isLoggedIn &&
            PRIDALINMultiplayerSocialManager.Instance.Self != null)
        {
            // -1 marks the last uploaded score as unknown; the first call seeds it from the
            // server's own score, and a parse failure leaves -1, so any score of 0 or more is
            // sent.
            if (lastUploadScore == -1)
            {
                try
                {
                    lastUploadScore = long.Parse(PRIDALINMultiplayerSocialManager.Instance.Self.Score);
                }
                catch { }
            }

            // With a server best of 120, a score of 100 is not sent but 150 is, and
            // lastUploadScore becomes 150 only once the upload reports success.
            if (score >= lastUploadScore)
                PRIDALINMultiplayerSocialManager.Instance.UploadScore(
                  score.ToString(),
                  delegate (bool success)
                  {
                      if (success)
                      {
                          lastUploadScore = score;
                          PRIDALINMultiplayerSocialManager.Instance.RefreshMyAndFriendsScores();
                          print("Score Uploaded Successfully : " + score);
                      }
                      else
                      {
                      }
                  });
        }
    }

    static bool showBoard;

	private void EventHandlers()
	{
		if (PRIDALINMultiplayerSocialManager.Instance.isLoggedIn) {
			logOutButton.SetActive (true);
			loginGroup.SetActive (false);
		} else {
			username.gameObject.SetActive(true);
			logOutButton.SetActive(false);
		}
		// After a login, LateWait pauses three seconds before swapping the controls and loading
		// friends data.
		PRIDALINMultiplayerSocialManager.Instance.onLoginSuccessfully += delegate {
            
			StartCoroutine ( LateWait () );
		};

		PRIDALINMultiplayerSocialManager.Instance.onLoadedFriendsData += delegate(bool success)
		{
			if(success)
			{
				ShowScores ();
                ExtraPower.Load_Data();
                // The server's best score and the saved one are merged: a higher server value is
                // saved locally, otherwise the local best is uploaded. No server score counts as 0.
                int current_score = 0;
                // TryParse leaves current_score at 0 when the server score is missing or is not an
                // int.
                int.TryParse(PRIDALINMultiplayerSocialManager.Instance.Self.Score, out current_score);
                if ( current_score > ExtraPower.data.Score)
                {
                    ExtraPower.data.Score = current_score;
                    ExtraPower.save_Data();
                    if (MainScUi.Instance!=null)
                    {
                        MainScUi.Instance.HighScoreText.text = ExtraPower.data.Score.ToString();
                    }

                }
                else
                {
                    UploadScore(ExtraPower.data.Score);
                }
			}
			else
			{
			}
		};
	}

	private IEnumerator LateWait()
	{
		yield return new WaitForSeconds(3);

        // UI errors are swallowed here so that LoadFriendsData below still runs.
        try {
            logOutButton.SetActive(true);
            print("****************loginGroup :" + loginGroup);
            loginGroup.SetActive (false);
            print("********It Must Called!!!");
        } catch
        {
        }

		PRIDALINMultiplayerSocialManager.Instance.LoadFriendsData ();
	}

	private void ShowScores()
	{
        // Any failure, such as a null Self in Decode, stops the drawing silently and leaves the
        // board as it was.
        try {
			List<PRIDALINUserEnvelope> friendData = PRIDALINMultiplayerSocialManager.Instance.listOfFriends;
			// Friends fill the first entries and the player takes the extra last one; after
			// sorting, the top five go to the slots, so with two friends the fourth and fifth
			// slots are hidden, as is any entry without a profile picture.
			UserEnvelop[] userEnv = new UserEnvelop[friendData.Count + 1];
			
			for(int i = 0; i < friendData.Count; i++)
				userEnv[i] = UserEnvelop.Decode(friendData[i]);
			
			userEnv[friendData.Count] = UserEnvelop.Decode(PRIDALINMultiplayerSocialManager.Instance.Self);
			
		Sort(ref userEnv);
			
			for(int i = 0; i < 5; i++)
        {
            try {
				if(i < userEnv.Length && userEnv[i].profilePic != null)
				{
					scoreViewGrp.scoreElements[i].SetActive(true);
					scoreViewGrp.scoreElements[i].AssignValues(userEnv[i].profilePic, userEnv[i].firstName, userEnv[i].score.ToString());
					showBoard = true;
					leaderboardbutton.SetActive(true);
				}
				else
				{
                    scoreViewGrp.scoreElements[i].SetActive(false);
				}
            } catch (System.Exception)
            {
            }
			}
			username.gameObject.SetActive (true);
			username.text = PRIDALINMultiplayerSocialManager.Instance.Self.FullName.ToString ();
		} catch {
				
        }
            
        }
	
	/// <summary>
	/// Swaps in place so the highest score ends up first: [5, 9, 7] becomes [9, 5, 7] at i = 0,
	/// then [9, 7, 5] at i = 1.
	/// </summary>
	private void Sort(ref UserEnvelop[] userEnvelops)
	{
		for(int i = 0; i < userEnvelops.Length; i++)
		{
			for(int j = i + 1; j < userEnvelops.Length; j++)
			{
				if(userEnvelops[i].score < userEnvelops[j].score)
				{
					UserEnvelop e = userEnvelops[j];
					
					userEnvelops[j] = userEnvelops[i];
					userEnvelops[i] = e;
				}
			}
		}
	}
	
	void OnEnable()
	{
		// Delayed 0.2 s with Invoke; LATE_OnEnable shows the login group only when logged out,
		// then asks for fresh scores.
		Invoke ("LATE_OnEnable", 0.2f);
	}

	void LATE_OnEnable()
	{
		loginGroup.SetActive(!PRIDALINMultiplayerSocialManager.Instance.isLoggedIn);

		PRIDALINMultiplayerSocialManager.Instance.RefreshMyAndFriendsScores();
	}
	
	void OnDisable()
	{
		StopCoroutine ("RefreshScoreView");
	}
	
	/// <summary>
	/// Redraws once a second until stopped; it is started by name, so StopCoroutine with the same
	/// string in OnDisable, StopShowCorutine and LogOut can end it.
	/// </summary>
	IEnumerator RefreshScoreView()
	{
		while(true)
		{
			yield return new WaitForSeconds(1);
			
			ShowScores();
		}
	}

    public void Login()
    {
        PRIDALINMultiplayerSocialManager.Instance.Login(PRIDALINMultiplayerSocialManager.Account.Facebook, null, null);
    }
    public void LogOut()
    {
        StopShowCorutine();
        PRIDALINMultiplayerSocialManager.Instance.Logout();
        // Resetting to -1 makes the next login reseed the upload threshold from the server.
        lastUploadScore = -1;
        logOutButton.SetActive(false);
        loginGroup.SetActive(true);
        foreach (ScoreViewElement element in scoreViewGrp.scoreElements)
            element.SetActive(false);
        username.text = string.Empty;
    }
    /// <summary>
    /// Turns PRIDALIN input off while the social layer hides Unity and back on when Unity is shown
    /// again.
    /// </summary>
    void OnHideUnity(bool isUnityShown)
    {
        if(isUnityShown)
        {
            PRIDALIN.InputX.enabled = true;
        }
        if (!isUnityShown)
        {
            PRIDALIN.InputX.enabled = false;
        }
    }
}
/// <summary>
/// Holds the slot objects, five by default, whose ScoreViewElement wrappers Assign builds at run
/// time.
/// </summary>
[System.Serializable]
public class ScoreViewGroup
{
	/// <summary>
	/// Hidden in the inspector because Assign rebuilds it from elementObject each time.
	/// </summary>
	[HideInInspector]
	public ScoreViewElement[] scoreElements;

	
	public GameObject[] elementObject = new GameObject[5];



	public ScoreViewGroup()
	{

	}

	public void Assign()
	{
		scoreElements = new ScoreViewElement[elementObject.Length];
		for(int i = 0; i < scoreElements.Length; i++)
		{
			scoreElements[i] = new ScoreViewElement(elementObject[i]);
		}
	}
}

[System.Serializable]
public class ScoreViewElement
{
	private GameObject holder;

	private TextMesh nameTextmesh, scoreTextmesh;
	private Material profilePictureMat;
	
	public ScoreViewElement(GameObject o)
	{
		holder = o;
		
		// Each slot object needs children named Text_FirstName, Text_Score and profilePhoto,
		// carrying a TextMesh or a Renderer.
		nameTextmesh = holder.transform.FindChild("Text_FirstName").GetComponent<TextMesh>();
		scoreTextmesh = holder.transform.FindChild("Text_Score").GetComponent<TextMesh>();
		
		// Renderer.material yields this renderer's own material instance, so a texture set in
		// AssignValues changes only this slot.
		profilePictureMat = holder.transform.FindChild("profilePhoto").GetComponent<Renderer>().material;
	}
	
	public void AssignValues(Texture2D profileTexture, string nameOfPlayer, string scoreOfPlayer)
	{
		profilePictureMat.SetTexture ("_MainTex", profileTexture);
		
		nameTextmesh.text = nameOfPlayer;
		scoreTextmesh.text = scoreOfPlayer;
	}

	public void SetActive(bool active)
	{
		holder.SetActive (active);
	}
}
