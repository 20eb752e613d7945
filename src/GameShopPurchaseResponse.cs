/*
 * Keeps the GameShopPurchase reply, the two ints cp_buy and cp_free, zero after construction;
 * ParseResponse yields after every helper step and catches exceptions thrown by MoveNext.
 */
using System.Collections;
using System.Collections.Generic;

public class GameShopPurchaseResponse : ServerWebResponse
{
	public int cp_buy;
	public int cp_free;

	public GameShopPurchaseResponse()
	{
		cp_buy = 0;
		cp_free = 0;
		__type = "GameShopPurchase";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameShopPurchaseResponse(dictionary, this);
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
