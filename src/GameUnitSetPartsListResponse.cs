/*
 * Holds the array of inventory-part entries from the reply, null until parsed. ParseResponse
 * drives the helper's parse enumerator, yielding after each step, and stops when a step throws.
 */
using System;

public class GameUnitSetPartsListResponse : ServerWebResponse
{
	public SSvInventoryParts[] list;

	public GameUnitSetPartsListResponse()
	{
		// A null list and an empty list are different results: null means the helper never
		// assigned it.
		list = null;
		__type = "GameUnitSetPartsList";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUnitSetPartsListResponse(dictionary, this);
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
