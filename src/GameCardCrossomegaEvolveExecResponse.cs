/*
 * Carries the GameCardCrossomegaEvolveExec reply: result, gold and one card. Unlike the array
 * fields in the other replies, card starts as a fresh SSvCard, so it is non-null even if parsing
 * never assigns it.
 */
using System.Collections;
using System.Collections.Generic;

public class GameCardCrossomegaEvolveExecResponse : ServerWebResponse
{
	public int result;
	public int gold;
	public SSvCard card;

	public GameCardCrossomegaEvolveExecResponse()
	{
		result = 0;
		gold = 0;
		card = new SSvCard();
		__type = "GameCardCrossomegaEvolveExec";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameCardCrossomegaEvolveExecResponse(dictionary, this);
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
