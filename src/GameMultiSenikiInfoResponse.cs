/*
 * Reply tagged "GameMultiSenikiInfo" pairing a long end_tm with one seniki object, both set by a
 * helper parser stepped in a guarded loop.
 */
using System.Collections;
using System.Collections.Generic;

public class GameMultiSenikiInfoResponse : ServerWebResponse
{
	public long end_tm = 0L;

	/// <summary>
	/// Starts as an empty instance rather than null.
	/// </summary>
	public SSvMultiSeniki seniki = new SSvMultiSeniki();

	public GameMultiSenikiInfoResponse()
	{
		base.__type = "GameMultiSenikiInfo";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMultiSenikiInfoResponse(dictionary, this);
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
