using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// Screen sizes in pixels, read from Screen each time so they follow a change of resolution,
	/// and the screen rect of a UI quad.
	/// </summary>
	public static class ScreenX
	{
		public static float screenWidth
		{
			get
			{
				return Screen.width;
			}
		}

		public static float screenHeight
		{
			get
			{
				return Screen.height;
			}
		}

		/// <summary>
		/// 1 / screenWidth, to turn a pixel distance into screen widths.
		/// </summary>
		public static float inverseScreenWidth
		{
			get
			{
				return 1f / Screen.width;
			}
		}

		/// <summary>
		/// The screen-pixel rect (origin bottom left, as Input.mousePosition) that a quad covers
		/// through cam: the quad's four corners, (±0.5, ±0.5) in its local plane and so scaled
		/// and turned with it, are projected and the rect bounds them. DrawLine tests the pointer
		/// against it for the sling and control areas.
		/// </summary>
		public static Rect FindRectFromQuad(Transform quad, Camera cam)
		{
			float xMin = float.PositiveInfinity, yMin = float.PositiveInfinity;
			float xMax = float.NegativeInfinity, yMax = float.NegativeInfinity;
			for (int i = 0; i < 4; i++)
			{
				Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, 0f);
				Vector3 screen = cam.WorldToScreenPoint(quad.TransformPoint(corner));
				xMin = Mathf.Min(xMin, screen.x);
				yMin = Mathf.Min(yMin, screen.y);
				xMax = Mathf.Max(xMax, screen.x);
				yMax = Mathf.Max(yMax, screen.y);
			}
			return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
		}
	}
}
