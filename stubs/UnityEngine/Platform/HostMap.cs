// Stand-in helper for Unity's networking (WWW, and any other stand-in that sends HTTP): resolves the
// host names that the game's code fixes in its URLs, since no device DNS or real server is here.
//
// Setting: the environment variable UNITY_HOST_MAP, a comma-separated list of HOST=TARGET pairs,
//   UNITY_HOST_MAP="api.example.com=127.0.0.1:8080,other.host=127.0.0.1:8081"
// A request whose URL host equals HOST (case-insensitive) goes to TARGET (host[:port]) instead; the
// path and query stay as they are, and an https URL of a mapped host becomes http (the local stand-in
// servers speak plain HTTP). TARGET may also name its scheme ("https://127.0.0.1:8443") to keep or
// force one. Hosts not in the list are left untouched. The variable is read once, on first use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class HostMap
	{
		public const string Variable = "UNITY_HOST_MAP";

		private static Dictionary<string, string> map;

		private static Dictionary<string, string> Map
		{
			get
			{
				if (map == null)
				{
					var m = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					string setting = Environment.GetEnvironmentVariable(Variable);
					if (!string.IsNullOrEmpty(setting))
					{
						foreach (string pair in setting.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
						{
							int eq = pair.IndexOf('=');
							if (eq <= 0)
							{
								continue;
							}
							string host = pair.Substring(0, eq).Trim();
							string target = pair.Substring(eq + 1).Trim();
							if (host.Length > 0 && target.Length > 0)
							{
								m[host] = target;
							}
						}
					}
					map = m;
				}
				return map;
			}
		}

		/// <summary>
		/// Returns the URL to send to: the given one, or, for a mapped host, the same path and query on
		/// the mapped target.
		/// </summary>
		public static string Apply(string url)
		{
			Uri uri;
			if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out uri))
			{
				return url;
			}
			if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
			{
				return url;
			}
			string target;
			if (!Map.TryGetValue(uri.Host, out target))
			{
				return url;
			}
			string scheme = Uri.UriSchemeHttp;
			int sep = target.IndexOf("://", StringComparison.Ordinal);
			if (sep > 0)
			{
				scheme = target.Substring(0, sep);
				target = target.Substring(sep + 3);
			}
			target = target.TrimEnd('/');
			return scheme + "://" + target + uri.PathAndQuery + uri.Fragment;
		}
	}
}
