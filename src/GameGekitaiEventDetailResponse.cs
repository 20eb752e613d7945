/*
 * Holds a reply with one SSvGekitaiEventDetail, created in the constructor, and parses by stepping
 * the helper's enumerator, sending exceptions to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGekitaiEventDetailResponse : ServerWebResponse
{
	public GameGekitaiEventDetailResponse()
	{
		// Starting with an instance rather than null means detail_data is not null unless
		// reassigned.
		this.detail_data = new SSvGekitaiEventDetail();
		this.__type = "GameGekitaiEventDetail";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameGekitaiEventDetailResponse(dictionary, this);
		for (;;)
		{
			try
			{
				if (!enumerator.MoveNext())
				{
					break;
				}
			}
			catch (Exception exception)
			{
				base.SetException(exception);
				break;
			}
			yield return enumerator;
		}
		yield break;
	}

	public SSvGekitaiEventDetail detail_data;
}
