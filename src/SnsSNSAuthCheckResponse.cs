/*
 * Keeps the SnsSNSAuthCheck reply, the int succes_flg starting at zero; ParseResponse drives the
 * helper, yielding its enumerator after each step and stopping on completion or exception.
 */
using System.Collections;
using System.Collections.Generic;

public class SnsSNSAuthCheckResponse : ServerWebResponse
{
	public int succes_flg;

	public SnsSNSAuthCheckResponse()
	{
		succes_flg = 0;
		__type = "SnsSNSAuthCheck";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_SnsSNSAuthCheckResponse(dictionary, this);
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
