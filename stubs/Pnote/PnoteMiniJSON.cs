// Stand-in for PnoteMiniJSON, the copy of MiniJSON that ships inside the Pnote push-notification
// plug-in: Json.Serialize writes an object (dictionaries, lists, strings, numbers, booleans, null)
// as compact JSON text, handing the work on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace PnoteMiniJSON
{
	public static class Json
	{
		public static string Serialize(object obj)
		{
			return JsonConvert.SerializeObject(obj, Formatting.None);
		}
	}
}
