/*
 * Keeps the SnsSNSAuth reply, a string auth_url that starts empty rather than null; ParseResponse
 * steps the helper and stores any exception it throws through SetException.
 */
using System.Collections;
using System.Collections.Generic;

public class SnsSNSAuthResponse : ServerWebResponse
{
	public string auth_url;

	public SnsSNSAuthResponse()
	{
		auth_url = string.Empty;
		__type = "SnsSNSAuth";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_SnsSNSAuthResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception ex)
			{
				SetException(ex);
				break;
			}
			yield return e;
		}
	}
}
