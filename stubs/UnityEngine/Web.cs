// Stand-in for the engine's WWW: real HTTP to the URL (System.Net.Http), sent at once and
// answered in the background. A coroutine that yields it resumes with the answer in; that frame
// waits for it, so simulated time stays repeatable.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IWait
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task sending;
		byte[] bytes;

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData) };
			if (headers != null)
				foreach (KeyValuePair<string, string> header in headers)
					request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
			sending = Send(request);
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using HttpResponseMessage response = await client.SendAsync(request);
				bytes = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				bytes = new byte[0];
				error = e.Message;
			}
		}

		public bool isDone { get { return sending.IsCompleted; } }
		public string error { get; private set; }
		public string text { get { return isDone ? System.Text.Encoding.UTF8.GetString(bytes) : ""; } }
		bool IWait.keepWaiting { get { sending.Wait(); return false; } }
	}
}
