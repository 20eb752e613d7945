/*
 * Reply tagged "GameMultiTop" holding two byte fields, seniki and guild, set by a helper parser
 * whose exceptions are recorded rather than thrown.
 */
using System.Collections;
using System.Collections.Generic;

public class GameMultiTopResponse : ServerWebResponse
{
	/// <summary>
	/// Both bytes read 0 until parsed.
	/// </summary>
	public byte seniki = 0;

	public byte guild = 0;

	public GameMultiTopResponse()
	{
		base.__type = "GameMultiTop";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMultiTopResponse(dictionary, this);
		while (true)
		{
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
