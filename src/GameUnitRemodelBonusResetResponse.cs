/*
 * Holds a single int array from a bonus-reset reply. The constructor leaves it null, and
 * ParseResponse runs the helper's enumerator step by step, routing errors to SetException.
 */
using System;

public class GameUnitRemodelBonusResetResponse : ServerWebResponse
{
	public int[] bonus;

	public GameUnitRemodelBonusResetResponse()
	{
		// The array stays null unless the helper assigns it, so readers must check for null after
		// a failed parse.
		bonus = null;
		__type = "GameUnitRemodelBonusReset";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUnitRemodelBonusResetResponse(dictionary, this);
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
