/*
 * Reply tagged "GamePilotChipPersonalize" with no fields of its own; ParseResponse steps the
 * helper to completion and records any exception instead of throwing.
 */
using System.Collections;
using System.Collections.Generic;

public class GamePilotChipPersonalizeResponse : ServerWebResponse
{
	public GamePilotChipPersonalizeResponse()
	{
		base.__type = "GamePilotChipPersonalize";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GamePilotChipPersonalizeResponse(dictionary, this);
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
			// Yields the helper enumerator after each step.
			yield return e;
		}
	}
}
