using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// Posts a request to the web service and hands its response on, waiting on the social
	/// manager's object.
	/// </summary>
	public class PRIDALINHttpClient
	{
		readonly string url;
		WWW www;

		public PRIDALINHttpClient(string url)
		{
			this.url = url;
		}

		public void SendData(byte[] data)
		{
			www = new WWW(url, data, new Dictionary<string, string> { { "Content-Type", "text/xml; charset=utf-8" } });
		}

		/// <summary>
		/// Calls onResponse with the finished request and whether it succeeded.
		/// </summary>
		public void GetResponse(Action<WWW, bool> onResponse)
		{
			PRIDALINMultiplayerSocialManager.Instance.StartCoroutine(WaitResponse(onResponse));
		}

		IEnumerator WaitResponse(Action<WWW, bool> onResponse)
		{
			yield return www;
			onResponse(www, string.IsNullOrEmpty(www.error));
		}
	}
}
