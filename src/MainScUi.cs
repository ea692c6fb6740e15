using UnityEngine;
using PRIDALIN;

/// <summary>
/// The start screen's UI: the best score, the sound flag and the play button.
/// </summary>
public class MainScUi : MonoBehaviour
{
	/// <summary>
	/// The start screen's instance while one has woken up; GameOverLeaderBoardController updates
	/// its high score text through it.
	/// </summary>
	public static MainScUi Instance;

	/// <summary>
	/// Whether sound is on. UIScript reads it to set the listener's volume and the sound button,
	/// and toggles it (saving "Sound" as 1 or 0 in the prefs).
	/// </summary>
	public static bool Sound;

	public TextMesh HighScoreText;
	public Camera UiCam;

	void Awake()
	{
		Instance = this;
		// On until UIScript.Action_Sound saves it off.
		Sound = PlayerPrefs.GetInt("Sound", 1) == 1;
	}

	void Start()
	{
		ExtraPower.Load_Data();
		HighScoreText.text = ExtraPower.data.Score.ToString();
	}

	void Update()
	{
		this.ProcessInput(UiCam);
	}

	// The play button: the first room.
	void Action_Play()
	{
		Application.LoadLevel(2);
	}
}
