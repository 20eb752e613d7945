/*
 * Carries the GameQuestUnitResult reply: before_gold, after_gold and a prize array. Both gold
 * values start at zero and prize at null; ParseResponse steps the helper and routes a thrown
 * exception to SetException.
 */
using System.Collections;
using System.Collections.Generic;

public class GameQuestUnitResultResponse : ServerWebResponse
{
	public int before_gold;
	public int after_gold;
	public SSvQuestUnitResultPrize[] prize;

	public GameQuestUnitResultResponse()
	{
		before_gold = 0;
		after_gold = 0;
		prize = null;
		__type = "GameQuestUnitResult";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameQuestUnitResultResponse(dictionary, this);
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
