/// <summary>
/// Holds the quest_unit table. ParseResponse wraps the matching helper, so an exception from any
/// step goes to SetException and simply ends the enumeration.
/// </summary>
public class GameGetBaseDataQuestUnitResponse : ServerWebResponse
{
	public SSvQuestUnitBaseData[] quest_unit;

	public GameGetBaseDataQuestUnitResponse()
	{
		quest_unit = null;
		__type = "GameGetBaseDataQuestUnit";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetBaseDataQuestUnitResponse(dictionary, this);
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
			// One step by the caller is one step of the helper.
			yield return en;
		}
	}
}
