/*
 * Reply tagged "GameMultiSenikiEntryResult" with no fields of its own; parsing just steps the
 * helper to completion and stores any exception via SetException.
 */
using System.Collections;
using System.Collections.Generic;

public class GameMultiSenikiEntryResultResponse : ServerWebResponse
{
	public GameMultiSenikiEntryResultResponse()
	{
		base.__type = "GameMultiSenikiEntryResult";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMultiSenikiEntryResultResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception exception)
			{
				// The exception is kept on the response, and the loop ends instead of rethrowing.
				SetException(exception);
				break;
			}
			yield return e;
		}
	}
}
