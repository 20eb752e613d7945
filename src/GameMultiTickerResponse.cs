/*
 * Reply tagged "GameMultiTicker" with an int interval and a ticker array, filled by a helper
 * parser; any parser exception is stored and ends the loop.
 */
using System.Collections;
using System.Collections.Generic;

public class GameMultiTickerResponse : ServerWebResponse
{
	public int interval = 0;

	/// <summary>
	/// Stays null if parsing fails before it is set.
	/// </summary>
	public SSvMultiTicker[] ticker = null;

	public GameMultiTickerResponse()
	{
		base.__type = "GameMultiTicker";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMultiTickerResponse(dictionary, this);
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
