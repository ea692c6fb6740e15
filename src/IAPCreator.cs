/*
 * Gives every scene a single persistent "IAP" object holding the leaderboard controller. The first
 * OnEnable creates it, keeps it across scene loads and sets the static created flag. Later enables
 * find the object by name instead. Either way this scene's login, score and button objects are
 * copied into the controller. On the later enables, Me_Reset then redraws it for the new scene.
 */
using UnityEngine;


public class IAPCreator : MonoBehaviour
{
    public GameObject loginGroup;
    public GameObject scoreGroup;
    public GameObject leaderboardbutton;
    public TextMesh username;

    public GameObject logOutButton; 
    public ScoreViewGroup scoreViewGrp;
    public static bool created = false;
    GameOverLeaderBoardController gb ;

    void OnEnable()
    {
        if(!created)
        {
            GameObject iapObject = new GameObject("IAP");
            iapObject.AddComponent<IAP>();
            gb = iapObject.AddComponent<GameOverLeaderBoardController>();
            DontDestroyOnLoad(iapObject);
            created = true;
            Assign();
            return;
        } 
        // Relies on the object keeping the name "IAP" it was given at creation.
        gb =  GameObject.Find("IAP").GetComponent<GameOverLeaderBoardController>();
        Assign();
        GameOverLeaderBoardController.Instance.Me_Reset();
    }
    void Assign()
    {
        gb.loginGroup = loginGroup;
        gb.scoreGroup = scoreGroup;
        gb.leaderboardbutton = leaderboardbutton;
        gb.username = username; 
        gb.logOutButton = logOutButton; 
        gb.scoreViewGrp = scoreViewGrp; 
        gb.enabled = true; 
    }
    // The scene's sign-in, log-out and leaderboard buttons send these here, to the object the scene holds.
    void Login() { gb.Login(); }
    void LogOut() { gb.LogOut(); }
    void StartShowCorutine() { gb.StartShowCorutine(); }
}
