// Stands in for the studio's cross-promotion SDK (PRIDALIN.Promotion and the WPN more-games
// manager): the promotion shown at game start, its extra settings, the exit popup on the home
// screen and the more-games button. Each keeps and prints what it was asked to do.
using UnityEngine;

namespace PRIDALIN.Promotion
{
	/// <summary>
	/// The promotion SDK's singleton, on the loader's persistent object; HomeManager reloads the
	/// loader scene while it is missing.
	/// </summary>
	public class PRIDALINPromotion : MonoBehaviour
	{
		public static PRIDALINPromotion Instance { get; private set; }
		public int gameStarts;

		void Awake()
		{
			if (!Instance) Instance = this;
		}

		// The SDK's loader moves on to the home screen once it is up.
		void Start()
		{
			Application.LoadLevel(1);
		}

		public void AtGameStart()
		{
			gameStarts++;
			Debug.Log("Promotion: at game start");
		}
	}

	public class PRIDALINPromotionExtraConfig
	{
		public static PRIDALINPromotionExtraConfig Instance { get; } = new PRIDALINPromotionExtraConfig();
		public AudioClip buttonClickClip;
		public int value;

		public void SetConfig(AudioClip buttonClickClip, int value)
		{
			this.buttonClickClip = buttonClickClip;
			this.value = value;
			Debug.Log("Promotion config: button click " + buttonClickClip + ", " + value);
		}
	}

	public class PRIDALINExitPopupInteraction
	{
		public static int homeViewStarts;

		/// <summary>
		/// Told when the home view starts and when Back is pressed on it: arms the exit popup.
		/// </summary>
		public static void HomeViewStarted()
		{
			homeViewStarts++;
			Debug.Log("Exit popup: armed for the home view");
		}
	}
}

namespace com.telmelio.wpnmanager
{
	public class MoreButtonManager
	{
		public static MoreButtonManager instance { get; } = new MoreButtonManager();
		public Renderer moreButton;

		/// <summary>
		/// The renderer of the home screen's more-games button.
		/// </summary>
		public void SetMoreButton(Renderer moreButton)
		{
			this.moreButton = moreButton;
			Debug.Log("More games button: " + moreButton);
		}
	}
}
