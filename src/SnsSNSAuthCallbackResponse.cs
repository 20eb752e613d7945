/*
 * Keeps the SnsSNSAuthCallback reply, the int succes_flg, zero until parsed; ParseResponse
 * advances the helper once per yield and ends the loop after passing any exception to
 * SetException.
 */
using System.Collections;
using System.Collections.Generic;

public class SnsSNSAuthCallbackResponse : ServerWebResponse
{
	public int succes_flg;

	public SnsSNSAuthCallbackResponse()
	{
		succes_flg = 0;
		__type = "SnsSNSAuthCallback";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_SnsSNSAuthCallbackResponse(dictionary, this);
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
