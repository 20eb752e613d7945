/// <summary>
/// Holds the quest_drop rows, which are null until parsed. ParseResponse forwards the dictionary
/// and this object to its own helper and relays each step.
/// </summary>
public class GameGetBaseDataQuestDropResponse : ServerWebResponse
{
	public SSvQuestDropBaseData2[] quest_drop;

	public GameGetBaseDataQuestDropResponse()
	{
		quest_drop = null;
		__type = "GameGetBaseDataQuestDrop";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetBaseDataQuestDropResponse(dictionary, this);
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
			// Yields the inner enumerator itself, not its Current value.
			yield return en;
		}
	}
}
