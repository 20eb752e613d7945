/*
 * Reply tagged "GameMultiSenikiGuildEntry" with the same seniki array shape as the plain entry
 * reply, filled by a stepped helper parser that records exceptions.
 */
using System.Collections;
using System.Collections.Generic;

public class GameMultiSenikiGuildEntryResponse : ServerWebResponse
{
	/// <summary>
	/// Null until the helper assigns it, so check before iterating.
	/// </summary>
	public SSvMultiSeniki[] seniki = null;

	public GameMultiSenikiGuildEntryResponse()
	{
		base.__type = "GameMultiSenikiGuildEntry";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMultiSenikiGuildEntryResponse(dictionary, this);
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
