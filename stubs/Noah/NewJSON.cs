// Stand-in for NewJSON, the JSON decoder that the Noah SDK's Unity package carries for its
// callback payloads: JsonDecode turns JSON text into objects as Hashtable, arrays as ArrayList,
// numbers as double, and strings, booleans and null as themselves; text that is not JSON gives
// null. The parsing is handed on to Newtonsoft.Json.
using System.Collections;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class NewJSON
{
	public static object JsonDecode(string json)
	{
		if (json == null)
		{
			return null;
		}
		try
		{
			using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
			{
				reader.DateParseHandling = DateParseHandling.None;
				return Convert(JToken.ReadFrom(reader));
			}
		}
		catch (JsonException)
		{
			return null;
		}
	}

	private static object Convert(JToken token)
	{
		switch (token.Type)
		{
			case JTokenType.Object:
				Hashtable table = new Hashtable();
				foreach (JProperty property in ((JObject)token).Properties())
				{
					table[property.Name] = Convert(property.Value);
				}
				return table;
			case JTokenType.Array:
				ArrayList list = new ArrayList();
				foreach (JToken item in (JArray)token)
				{
					list.Add(Convert(item));
				}
				return list;
			case JTokenType.Integer:
			case JTokenType.Float:
				return token.Value<double>();
			case JTokenType.Boolean:
				return token.Value<bool>();
			case JTokenType.Null:
			case JTokenType.Undefined:
				return null;
		}
		return ((JValue)token).Value != null ? ((JValue)token).Value.ToString() : null;
	}
}
