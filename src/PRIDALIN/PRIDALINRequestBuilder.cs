using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace PRIDALIN
{
	/// <summary>
	/// Builds a request to one of the web service's methods: a SOAP envelope whose body holds
	/// the method's element with one child element per value.
	/// </summary>
	public class PRIDALINRequestBuilder
	{
		public enum Format
		{
			XML
		}

		static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
		readonly XElement method;

		public PRIDALINRequestBuilder(Format format, string methodName)
		{
			method = new XElement(methodName);
		}

		public void AddData(string key, string value)
		{
			method.Add(new XElement(key, value));
		}

		public byte[] EncodeToBytes()
		{
			XElement envelope = new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", method));
			return Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
		}

		/// <summary>
		/// The text of the element resultName in the service's XML response; null when the
		/// response has none.
		/// </summary>
		public static string GetXMLResult(string response, string resultName)
		{
			try
			{
				XElement result = XDocument.Parse(response).Descendants().FirstOrDefault(e => e.Name.LocalName == resultName);
				return result == null ? null : result.Value;
			}
			catch (XmlException)
			{
				return null;
			}
		}
	}
}
