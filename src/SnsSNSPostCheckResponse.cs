/*
 * Keeps the SnsSNSPostCheck reply, the int t_exec starting at zero; ParseResponse runs the helper
 * one step per yield and catches exceptions around each MoveNext call.
 */
using System.Collections;
using System.Collections.Generic;

public class SnsSNSPostCheckResponse : ServerWebResponse
{
	public int t_exec;

	public SnsSNSPostCheckResponse()
	{
		t_exec = 0;
		__type = "SnsSNSPostCheck";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_SnsSNSPostCheckResponse(dictionary, this);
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
