using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// The easing an Animation2D follows, set in the inspector: curve maps the animation's
	/// normalized time (0 at its start, 1 at its end) to how far it has gone from the start value
	/// (0) to the target (1). Values outside 0..1 overshoot, so a curve that returns to 0 gives a
	/// shake that ends where it began.
	/// </summary>
	[System.Serializable]
	public class PRIDALINAnimationCurve
	{
		/// <summary>
		/// Empty until set, as the inspector shows a new curve; an empty curve reads 0 everywhere,
		/// so an animation with it stays at its start value.
		/// </summary>
		public AnimationCurve curve = new AnimationCurve();

		public float Evaluate(float normalizedTime)
		{
			return curve.Evaluate(normalizedTime);
		}
	}
}
