/*
 * Reply tagged "GameMultiBattleInfo" whose situation object is filled by stepping a helper parser,
 * with parser exceptions recorded rather than thrown.
 */
using System.Collections;
using System.Collections.Generic;

public class GameMultiBattleInfoResponse : ServerWebResponse
{
	public SSvMultiBattleSituation situation = new SSvMultiBattleSituation();

	public GameMultiBattleInfoResponse()
	{
		base.__type = "GameMultiBattleInfo";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMultiBattleInfoResponse(dictionary, this);
		while (true)
		{
			// Only MoveNext is guarded, because C# allows no yield return inside a try block that
			// has a catch clause.
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception exception)
			{
				SetException(exception);
				break;
			}
			yield return e;
		}
	}
}
