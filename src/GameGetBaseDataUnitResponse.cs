/// <summary>
/// Carries SSvUnitBaseData2 rows and an int total, both unset until ParseResponse's helper runs.
/// </summary>
public class GameGetBaseDataUnitResponse : ServerWebResponse
{
	public SSvUnitBaseData2[] unit;

	public int total;

	public GameGetBaseDataUnitResponse()
	{
		unit = null;
		// total stays 0 and unit stays null if the helper never sets them.
		total = 0;
		__type = "GameGetBaseDataUnit";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetBaseDataUnitResponse(dictionary, this);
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
