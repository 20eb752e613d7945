/// <summary>
/// Wraps the quest_bonus table. ParseResponse advances ParseClass_GameGetBaseDataQuestBonusResponse
/// one move at a time, and any exception becomes a SetException call and an ended enumeration
/// instead of a throw.
/// </summary>
public class GameGetBaseDataQuestBonusResponse : ServerWebResponse
{
	public SSvQuestBonusBaseData[] quest_bonus;

	public GameGetBaseDataQuestBonusResponse()
	{
		quest_bonus = null;
		__type = "GameGetBaseDataQuestBonus";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetBaseDataQuestBonusResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!en.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception exception)
			{
				SetException(exception);
				break;
			}
			yield return en;
		}
	}
}
