/*
 * Reply to GameNotifyCpShopOfferConfirmed that carries no data fields; the constructor only sets
 * __type, and ParseResponse runs the helper to its end, catching anything it throws.
 */
using System.Collections;
using System.Collections.Generic;

public class GameNotifyCpShopOfferConfirmedResponse : ServerWebResponse
{
	public GameNotifyCpShopOfferConfirmedResponse()
	{
		__type = "GameNotifyCpShopOfferConfirmed";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameNotifyCpShopOfferConfirmedResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception ex)
			{
				SetException(ex);
				break;
			}
			yield return e;
		}
	}
}
