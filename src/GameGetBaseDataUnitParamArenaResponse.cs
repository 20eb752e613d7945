/// <summary>
/// Carries arena unit parameter rows plus an int total. ParseResponse runs the matching helper step
/// by step and records any failure through SetException.
/// </summary>
public class GameGetBaseDataUnitParamArenaResponse : ServerWebResponse
{
	public SSvUnitParamArenaBaseData[] unit;

	public int total;

	public GameGetBaseDataUnitParamArenaResponse()
	{
		unit = null;
		// total starts at 0, and nothing here ties it to unit.Length.
		total = 0;
		__type = "GameGetBaseDataUnitParamArena";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetBaseDataUnitParamArenaResponse(dictionary, this);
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
