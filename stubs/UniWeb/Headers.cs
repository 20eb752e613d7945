// Stand-in for the UniWeb plugin's HTTP.Headers: header names (case-insensitive) with one value each.
using System;
using System.Collections.Generic;

namespace HTTP
{
	public class Headers
	{
		private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public ICollection<string> Keys
		{
			get { return values.Keys; }
		}

		public void Set(string name, string value)
		{
			values[name] = value;
		}

		public string Get(string name)
		{
			string value;
			return values.TryGetValue(name, out value) ? value : null;
		}
	}
}
