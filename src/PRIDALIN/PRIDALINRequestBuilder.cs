using System;

namespace PRIDALIN
{
	/// <summary>
	/// Builds a request to one of the web service's methods (the social issue fills it).
	/// </summary>
	public class PRIDALINRequestBuilder
	{
		public enum Format
		{
			XML
		}

		public PRIDALINRequestBuilder(Format format, string methodName)
		{
			throw new NotImplementedException();
		}

		public void AddData(string key, string value)
		{
			throw new NotImplementedException();
		}

		public byte[] EncodeToBytes()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The text of the element resultName in the service's XML response.
		/// </summary>
		public static string GetXMLResult(string response, string resultName)
		{
			throw new NotImplementedException();
		}
	}
}
