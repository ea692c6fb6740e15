using UnityEngine;

/// <summary>
/// The start screen's UI (issue 5). Declared with what other scripts read from it: the
/// instance, the high score text and the sound flag.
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

	void Awake()
	{
		Instance = this;
	}
}
