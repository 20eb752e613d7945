/*
 * Holds the GameQuestUnitList reply: ints c1, c2 and c3 and SSvDramaUnitBaseData arrays d1, d2 and
 * d3, the numbers zero and the arrays null after construction; ParseResponse fills them through
 * the helper, one step per yield.
 */
using System.Collections;
using System.Collections.Generic;

public class GameQuestUnitListResponse : ServerWebResponse
{
	public int c1;
	public int c2;
	public int c3;
	public SSvDramaUnitBaseData[] d1;
	public SSvDramaUnitBaseData[] d2;
	public SSvDramaUnitBaseData[] d3;

	public GameQuestUnitListResponse()
	{
		c1 = 0;
		c2 = 0;
		c3 = 0;
		d1 = null;
		d2 = null;
		d3 = null;
		__type = "GameQuestUnitList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameQuestUnitListResponse(dictionary, this);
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
