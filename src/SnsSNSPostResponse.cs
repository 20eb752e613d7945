/*
 * Carries the SnsSNSPost reply, the ints auth_flg and t_success, both zero after construction;
 * ParseResponse steps the helper and stops after handing any exception to SetException.
 */
using System.Collections;
using System.Collections.Generic;

public class SnsSNSPostResponse : ServerWebResponse
{
	public int auth_flg;
	public int t_success;

	public SnsSNSPostResponse()
	{
		auth_flg = 0;
		t_success = 0;
		__type = "SnsSNSPost";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_SnsSNSPostResponse(dictionary, this);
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
