/*
 * Reply tagged "GameMultiSenikiEscape" that carries no data of its own; its parse runs the helper
 * step by step and turns an exception into a stored error.
 */
using System.Collections;
using System.Collections.Generic;

public class GameMultiSenikiEscapeResponse : ServerWebResponse
{
	public GameMultiSenikiEscapeResponse()
	{
		base.__type = "GameMultiSenikiEscape";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMultiSenikiEscapeResponse(dictionary, this);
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
				SetException(exception);
				break;
			}
			yield return e;
		}
	}
}
