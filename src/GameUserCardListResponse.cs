/*
 * Holds the array of card entries from the reply, null before parsing. ParseResponse steps through
 * the helper's enumerator, yielding after each step and handing a thrown exception to
 * SetException.
 */
using System;

public class GameUserCardListResponse : ServerWebResponse
{
	public SSvCard[] list;

	public GameUserCardListResponse()
	{
		list = null;
		__type = "GameUserCardList";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserCardListResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception innerException)
			{
				base.SetException(innerException);
				break;
			}
			yield return e;
		}
		yield break;
	}
}
