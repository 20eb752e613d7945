/*
 * Reply tagged "GamePilotChipGetPriceFlg" with one int, is_ppack_price, set by stepping a helper
 * parser whose exceptions end parsing via SetException.
 */
using System.Collections;
using System.Collections.Generic;

public class GamePilotChipGetPriceFlgResponse : ServerWebResponse
{
	/// <summary>
	/// Reads 0 until set; after a failed parse it may still be 0.
	/// </summary>
	public int is_ppack_price = 0;

	public GamePilotChipGetPriceFlgResponse()
	{
		base.__type = "GamePilotChipGetPriceFlg";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GamePilotChipGetPriceFlgResponse(dictionary, this);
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
