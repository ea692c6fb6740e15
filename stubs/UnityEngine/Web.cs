// Stand-in for the engine's WWW: HTTP to the configured URL comes with the social issue.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWW : IDisposable, IWait
	{
		public WWW(string url) { throw new NotImplementedException("web requests come with the social issue"); }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) { throw new NotImplementedException("web requests come with the social issue"); }
		public string url { get; private set; }
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public string text { get; private set; }
		public byte[] bytes { get; private set; }
		public Texture2D texture { get { throw new NotImplementedException("web requests come with the social issue"); } }
		bool IWait.keepWaiting { get { return !isDone; } }
		public void Dispose() { }
	}
}
