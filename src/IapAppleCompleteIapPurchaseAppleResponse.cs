/*
 * Holds cp, cp_destination, msg and stat from the "IapAppleCompleteIapPurchaseApple" reply; the
 * numbers start at zero and msg empty until the shared helper fills this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class IapAppleCompleteIapPurchaseAppleResponse : ServerWebResponse
{
	/**
	 * CP増算数
	 */
	public int cp;
	public int cp_destination;
	/**
	 * リトライ時メッセージ
	 */
	public string msg;
	/**
	 * 購入ステータス(1:成功,0:リトライ)
	 */
	public int stat;
	        
	public IapAppleCompleteIapPurchaseAppleResponse()
	{
		cp = 0;
		cp_destination = 0;
		msg = string.Empty;
		// With stat defaulting to 0, an unparsed reply reads as the retry case rather than
		// success.
		stat = 0;
		__type = "IapAppleCompleteIapPurchaseApple";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_IapAppleCompleteIapPurchaseAppleResponse(dictionary, this);
		while (true) {
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
