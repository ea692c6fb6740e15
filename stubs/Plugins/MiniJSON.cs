// Stands in for ANMiniJSON, the MiniJSON port bundled with the plugins: the same calls and the
// same shapes of values, with the parsing and writing handed on to Newtonsoft.Json.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ANMiniJSON
{
	public static class Json
	{
		/// <summary>
		/// Parses JSON as MiniJSON does: an object gives a Dictionary&lt;string, object&gt;, an
		/// array a List&lt;object&gt;, a whole number a long, any other number a double, and
		/// strings, true/false and null themselves. Text that is not JSON gives null.
		/// </summary>
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try
			{
				using (JsonTextReader reader = new JsonTextReader(new System.IO.StringReader(json)))
				{
					reader.DateParseHandling = DateParseHandling.None;
					reader.FloatParseHandling = FloatParseHandling.Double;
					if (!reader.Read())
						return null;
					object value = ReadValue(reader);
					if (reader.Read())
						return null;
					return value;
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object ReadValue(JsonTextReader reader)
		{
			switch (reader.TokenType)
			{
				case JsonToken.StartObject:
					Dictionary<string, object> table = new Dictionary<string, object>();
					while (Next(reader) != JsonToken.EndObject)
					{
						string name = (string)reader.Value;
						Next(reader);
						table[name] = ReadValue(reader);
					}
					return table;
				case JsonToken.StartArray:
					List<object> array = new List<object>();
					while (Next(reader) != JsonToken.EndArray)
						array.Add(ReadValue(reader));
					return array;
				case JsonToken.Integer:
					return reader.Value is long ? reader.Value : (object)System.Convert.ToDouble(reader.Value);
				case JsonToken.Float:
					return System.Convert.ToDouble(reader.Value);
				case JsonToken.String:
				case JsonToken.Boolean:
				case JsonToken.Null:
					return reader.Value;
				default:
					throw new JsonReaderException("Unexpected " + reader.TokenType);
			}
		}

		/// <summary>
		/// The next token; the text ending inside an object or array is not JSON.
		/// </summary>
		static JsonToken Next(JsonTextReader reader)
		{
			if (!reader.Read())
				throw new JsonReaderException("Unexpected end of JSON");
			return reader.TokenType;
		}

	}
}
