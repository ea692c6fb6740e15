using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// The one shared camera zoom behind PRIDALINZoomExtended's DoZoom and StopZoom: each frame
	/// while enabled it moves the camera's orthographic size and position from where they were
	/// at Init to the target, reaching it when the time given is up, and then disables itself.
	/// </summary>
	public class PRIDALINZoom : MonoBehaviour
	{
		static PRIDALINZoom instance;

		Camera cam;
		float fromSize, toSize, length, elapsed;
		Vector3 fromPosition, toPosition;

		/// <summary>
		/// Made on first use, on an object of its own in the scene.
		/// </summary>
		public static PRIDALINZoom Instance
		{
			get
			{
				if (!instance)
					instance = new GameObject("PRIDALINZoom").AddComponent<PRIDALINZoom>();
				return instance;
			}
		}

		/// <summary>
		/// Replaces any zoom under way, starting from the camera's current size and position.
		/// </summary>
		public void Init(Camera cam, float toSize, Vector3 toWorldPosition, float timeLength)
		{
			this.cam = cam;
			fromSize = cam.orthographicSize;
			fromPosition = cam.transform.position;
			this.toSize = toSize;
			toPosition = toWorldPosition;
			length = timeLength;
			elapsed = 0;
			enabled = true;
		}

		void Update()
		{
			elapsed += Time.deltaTime;
			float t = length > 0 ? Mathf.Clamp01(elapsed / length) : 1;
			cam.orthographicSize = Mathf.Lerp(fromSize, toSize, t);
			cam.transform.position = Vector3.Lerp(fromPosition, toPosition, t);
			if (t >= 1)
				enabled = false;
		}
	}
}
