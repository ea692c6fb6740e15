using System;
using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// Posts a request to the web service and hands its response on (the social issue fills it).
	/// </summary>
	public class PRIDALINHttpClient
	{
		public PRIDALINHttpClient(string url)
		{
			throw new NotImplementedException();
		}

		public void SendData(byte[] data)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Calls onResponse with the finished request and whether it succeeded.
		/// </summary>
		public void GetResponse(Action<WWW, bool> onResponse)
		{
			throw new NotImplementedException();
		}
	}
}
