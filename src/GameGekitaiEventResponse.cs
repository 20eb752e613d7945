/*
 * Holds a reply with an event_data object, created at construction, and a detail_list array, null
 * at construction, and parses via the helper's enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGekitaiEventResponse : ServerWebResponse
{
	public GameGekitaiEventResponse()
	{
		this.event_data = new SSvGekitaiEvent();
		this.detail_list = null;
		this.__type = "GameGekitaiEvent";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameGekitaiEventResponse(dictionary, this);
		for (;;)
		{
			// Only MoveNext sits in the try, since C# allows no yield return inside a try with a
			// catch.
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

	public SSvGekitaiEvent event_data;

	public SSvGekitaiEventDetail[] detail_list;
}
