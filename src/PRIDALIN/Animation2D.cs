using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// Tweens one property of a transform toward a target. Each DoAnimate adds one Animation2D
	/// to the transform's GameObject; it runs in Update on Time.deltaTime, so it pauses with the
	/// object and goes away with it. Several can run on one transform (DrawLine queues two moves
	/// of the coin screen with different delays, the shoe turns while it flies); where two drive
	/// the same property at once, the one added later writes last.
	/// </summary>
	public class Animation2D : MonoBehaviour
	{
		public enum AnimationMode
		{
			Position,
			LocalPosition,
			EulerAngles,
			LocalEulerAngles,
			LocalScale
		}

		Vector3 targetValue;
		AnimationMode mode;
		bool loop;
		float delay;
		PRIDALINAnimationCurve curve;
		float length;
		Vector3 axisMask;

		/// <summary>
		/// Set by DoAnimate only, so a copy made by Instantiate (which keeps no private state)
		/// removes itself instead of running without a target.
		/// </summary>
		bool configured;
		bool started;
		bool stopped;
		float elapsed;
		Vector3 startValue;

		/// <summary>
		/// As the overload with an axis mask, on all three axes.
		/// </summary>
		public static void DoAnimate(Transform tr, Vector3 target, AnimationMode mode, bool loop, float delay, PRIDALINAnimationCurve curve, float length)
		{
			DoAnimate(tr, target, mode, loop, delay, curve, length, Vector3.one);
		}

		/// <summary>
		/// After delay seconds, moves the property that mode names from the value it has then to
		/// target over length seconds, following curve (normalized time 0..1 to blend 0..1). Only
		/// the axes whose axisMask component is not zero are driven; the others keep their own
		/// value. With loop it starts again from that same start value each time it ends, until
		/// StopAndRemoveAllAnimations; without, it ends on curve's value at 1 and removes itself.
		/// Angles are blended along the shorter way round.
		/// </summary>
		public static void DoAnimate(Transform tr, Vector3 target, AnimationMode mode, bool loop, float delay, PRIDALINAnimationCurve curve, float length, Vector3 axisMask)
		{
			if (curve == null)
				throw new System.ArgumentNullException("curve");

			Animation2D animation = tr.gameObject.AddComponent<Animation2D>();
			animation.targetValue = target;
			animation.mode = mode;
			animation.loop = loop;
			animation.delay = delay;
			animation.curve = curve;
			animation.length = length;
			animation.axisMask = axisMask;
			animation.configured = true;
		}

		/// <summary>
		/// Stops every animation on tr where it is now, waiting ones too, and removes them.
		/// </summary>
		public static void StopAndRemoveAllAnimations(Transform tr)
		{
			foreach (Animation2D animation in tr.gameObject.GetComponents<Animation2D>())
				animation.StopAndRemove();
		}

		void StopAndRemove()
		{
			stopped = true;
			Destroy(this);
		}

		void Update()
		{
			if (stopped)
				return;

			if (!configured)
			{
				StopAndRemove();
				return;
			}

			elapsed += Time.deltaTime;
			if (elapsed < delay)
				return;

			if (!started)
			{
				started = true;
				startValue = Read();
			}

			float time = elapsed - delay;
			if (length <= 0f)
			{
				Apply(curve.Evaluate(1f));
				if (!loop)
					StopAndRemove();
				return;
			}

			if (loop)
			{
				Apply(curve.Evaluate((time % length) / length));
			}
			else if (time >= length)
			{
				Apply(curve.Evaluate(1f));
				StopAndRemove();
			}
			else
			{
				Apply(curve.Evaluate(time / length));
			}
		}

		void Apply(float blend)
		{
			bool angles = mode == AnimationMode.EulerAngles || mode == AnimationMode.LocalEulerAngles;
			Vector3 value = Read();
			for (int i = 0; i < 3; i++)
			{
				if (axisMask[i] == 0f)
					continue;
				float change = angles ? ShorterAngle(startValue[i], targetValue[i]) : targetValue[i] - startValue[i];
				value[i] = startValue[i] + change * blend;
			}
			Write(value);
		}

		/// <summary>
		/// The turn from one angle to another in degrees, between -180 and 180.
		/// </summary>
		static float ShorterAngle(float from, float to)
		{
			float change = (to - from) % 360f;
			if (change > 180f)
				change -= 360f;
			else if (change < -180f)
				change += 360f;
			return change;
		}

		Vector3 Read()
		{
			switch (mode)
			{
				case AnimationMode.Position:
					return transform.position;
				case AnimationMode.LocalPosition:
					return transform.localPosition;
				case AnimationMode.EulerAngles:
					return transform.eulerAngles;
				case AnimationMode.LocalEulerAngles:
					return transform.localEulerAngles;
				default:
					return transform.localScale;
			}
		}

		void Write(Vector3 value)
		{
			switch (mode)
			{
				case AnimationMode.Position:
					transform.position = value;
					break;
				case AnimationMode.LocalPosition:
					transform.localPosition = value;
					break;
				case AnimationMode.EulerAngles:
					transform.eulerAngles = value;
					break;
				case AnimationMode.LocalEulerAngles:
					transform.localEulerAngles = value;
					break;
				default:
					transform.localScale = value;
					break;
			}
		}
	}
}
