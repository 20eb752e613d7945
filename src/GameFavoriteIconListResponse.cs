/*
 * Holds the four id arrays of a favourite-icon reply, each null until parsed. ParseResponse runs
 * the helper's parse enumerator one MoveNext per step and passes any exception from a step to
 * SetException.
 */
using System;

public class GameFavoriteIconListResponse : ServerWebResponse
{
	public int[] unit_ids;

	public int[] ship_ids;

	public int[] support_ids;

	public int[] pilot_ids;

	public GameFavoriteIconListResponse()
	{
		unit_ids = null;
		ship_ids = null;
		support_ids = null;
		pilot_ids = null;
		__type = "GameFavoriteIconList";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameFavoriteIconListResponse(dictionary, this);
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
			// Yields the inner enumerator object itself, not its Current, once per completed step.
			yield return e;
		}
		yield break;
	}
}
