/*
 * Carries no reply data beyond what the base class holds and sets only __type. ParseResponse
 * advances the helper's parse enumerator and passes a thrown exception to SetException.
 */
using System;

public class GameUnitRemodelBonusChooseResponse : ServerWebResponse
{
	public GameUnitRemodelBonusChooseResponse()
	{
		__type = "GameUnitRemodelBonusChoose";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUnitRemodelBonusChooseResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception innerException)
			{
				base.SetException(innerException);
				break;
			}
			yield return e;
		}
		yield break;
	}
}
