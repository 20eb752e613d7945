/// <summary>
/// Carries the quest table under the GameGetBaseDataQuest tag.
/// </summary>
public class GameGetBaseDataQuestResponse : ServerWebResponse
{
	public SSvQuestBaseData[] quest;

	public GameGetBaseDataQuestResponse()
	{
		quest = null;
		__type = "GameGetBaseDataQuest";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		// The helper gets this instance as its target, and ParseResponse itself assigns no field.
		System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetBaseDataQuestResponse(dictionary, this);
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
				// A failure stops the loop right after SetException.
				SetException(exception);
				break;
			}
			yield return en;
		}
	}
}
