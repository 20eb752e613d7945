/*
 * Holds is_cp_buy and message from the "IapCpBuyCheck" reply; is_cp_buy starts at 0 and message
 * empty until the shared helper sets them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class IapCpBuyCheckResponse : ServerWebResponse
{
	/**
	 * 購入可能かどうか
	 */
	public int is_cp_buy;
	/**
	 * 購入制限メッセージ
	 */
	public string message;
	        
	public IapCpBuyCheckResponse()
	{
		is_cp_buy = 0;
		message = string.Empty;
		__type = "IapCpBuyCheck";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_IapCpBuyCheckResponse(dictionary, this);
		while (true) {
			// A failing step is recorded via SetException and ends iteration.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
