using System.Collections;
using System.Collections.Generic;

/// <summary>
/// json文字列を一度に変換する: runs ServerSimpleJSONAsync to the end in one call and throws its
/// exception, if any.
/// </summary>
public class ServerSimpleJSON
{
	private ServerSimpleJSONAsync parser;

	public ServerSimpleJSON(string stJSONString, bool boolAllString)
	{
		parser = new ServerSimpleJSONAsync(stJSONString, boolAllString);
	}

	public Dictionary<string, object> parse()
	{
		IEnumerator itr = parser.parseAsync();
		while (itr.MoveNext())
		{
			if (parser.Exception != null)
			{
				throw parser.Exception;
			}
		}
		if (parser.Exception != null)
		{
			throw parser.Exception;
		}
		return parser.ResultDictionary;
	}
}
