/*
 * Holds the order array from the "GameUserCpOrder" reply, null until ParseResponse steps the
 * shared helper over this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameUserCpOrderResponse : ServerWebResponse
{
	/**
	 * 購入履歴
	 */
	public SSvCpOrder[] order;
	        
	public GameUserCpOrderResponse()
	{
		order = null;
		__type = "GameUserCpOrder";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserCpOrderResponse(dictionary, this);
		while (true) {
			// A throw goes to SetException and ends the loop.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
