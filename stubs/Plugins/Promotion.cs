// Stands in for the studio's cross-promotion SDK (PRIDALIN.Promotion and the WPN more-games
// manager): the promotion shown at game start, its extra settings, the exit popup on the home
// screen and the more-games button. Until the home screen issue fills them, each member throws.
using System;
using UnityEngine;

namespace PRIDALIN.Promotion
{
	/// <summary>
	/// The promotion SDK's singleton; HomeManager reloads the loader scene while it is missing.
	/// </summary>
	public class PRIDALINPromotion : MonoBehaviour
	{
		public static PRIDALINPromotion Instance
		{
			get { throw new NotImplementedException(); }
		}

		public void AtGameStart()
		{
			throw new NotImplementedException();
		}
	}

	public class PRIDALINPromotionExtraConfig
	{
		public static PRIDALINPromotionExtraConfig Instance
		{
			get { throw new NotImplementedException(); }
		}

		public void SetConfig(AudioClip buttonClickClip, int value)
		{
			throw new NotImplementedException();
		}
	}

	public class PRIDALINExitPopupInteraction
	{
		/// <summary>
		/// Told when the home view starts and when Back is pressed on it.
		/// </summary>
		public static void HomeViewStarted()
		{
			throw new NotImplementedException();
		}
	}
}

namespace com.telmelio.wpnmanager
{
	public class MoreButtonManager
	{
		public static MoreButtonManager instance
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// The renderer of the home screen's more-games button.
		/// </summary>
		public void SetMoreButton(Renderer moreButton)
		{
			throw new NotImplementedException();
		}
	}
}
