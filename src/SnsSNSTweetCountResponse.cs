/*
 * Keeps the SnsSNSTweetCount reply, the int t_cont starting at zero; ParseResponse drives the
 * helper step by step, yielding the helper itself and stopping when it ends or throws.
 */
using System.Collections;
using System.Collections.Generic;

public class SnsSNSTweetCountResponse : ServerWebResponse
{
	public int t_cont;

	public SnsSNSTweetCountResponse()
	{
		t_cont = 0;
		__type = "SnsSNSTweetCount";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_SnsSNSTweetCountResponse(dictionary, this);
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
