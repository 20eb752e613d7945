/*
 * Holds a stamina object, which the constructor creates so the field is non-null before parsing.
 * ParseResponse steps the helper's parse enumerator until it finishes or its first exception goes
 * to SetException.
 */
using System;

public class GameUserStaminaResponse : ServerWebResponse
{
	public SSvUserStamina stamina;

	public GameUserStaminaResponse()
	{
		stamina = new SSvUserStamina();
		__type = "GameUserStamina";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserStaminaResponse(dictionary, this);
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
