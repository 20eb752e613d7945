/*
 * Holds the reply to GameCardCombineEnergyExec, a single gold count; ParseResponse runs the
 * matching helper step by step, yielding after each step and storing any thrown exception through
 * SetException.
 */
using System.Collections;
using System.Collections.Generic;

public class GameCardCombineEnergyExecResponse : ServerWebResponse
{
	public int gold;

	public GameCardCombineEnergyExecResponse()
	{
		gold = 0;
		__type = "GameCardCombineEnergyExec";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameCardCombineEnergyExecResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception ex)
			{
				SetException(ex);
				break;
			}
			yield return e;
		}
	}
}
