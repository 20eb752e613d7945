/// <summary>
/// Carries the mission table under the GameGetBaseDataMission tag. The constructor leaves mission
/// null. ParseResponse hands the raw dictionary and this object to the shared helper and steps it
/// until it finishes or throws.
/// </summary>
public class GameGetBaseDataMissionResponse : ServerWebResponse
{
	public SSvMissionBaseData[] mission;

	public GameGetBaseDataMissionResponse()
	{
		mission = null;
		__type = "GameGetBaseDataMission";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetBaseDataMissionResponse(dictionary, this);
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
