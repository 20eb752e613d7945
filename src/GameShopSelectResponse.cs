/*
 * Holds the GameShopSelect reply: a shop list plus cs_cnt, cp and cp_buy; the list starts null and
 * the ints zero. ParseResponse steps the helper and passes any failure to SetException.
 */
using System.Collections;
using System.Collections.Generic;

public class GameShopSelectResponse : ServerWebResponse
{
	public SSvShopList[] list;
	public int cs_cnt;
	public int cp;
	public int cp_buy;

	public GameShopSelectResponse()
	{
		list = null;
		cs_cnt = 0;
		cp = 0;
		cp_buy = 0;
		__type = "GameShopSelect";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameShopSelectResponse(dictionary, this);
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
