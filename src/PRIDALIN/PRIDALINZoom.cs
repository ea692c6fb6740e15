using System;
using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// The one shared camera zoom behind PRIDALINZoomExtended's DoZoom and StopZoom (the widgets
	/// issue fills it).
	/// </summary>
	public class PRIDALINZoom : MonoBehaviour
	{
		public static PRIDALINZoom Instance
		{
			get { throw new NotImplementedException(); }
		}

		public void Init(Camera cam, float toSize, Vector3 toWorldPosition, float timeLength)
		{
			throw new NotImplementedException();
		}
	}
}
