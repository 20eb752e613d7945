/*
 * Holds need_parental_confirm, item_id and uniq_id from the "IapAppleStartIapPurchaseApple" reply;
 * the integer starts at zero and both strings empty until ParseResponse steps the shared helper
 * over this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class IapAppleStartIapPurchaseAppleResponse : ServerWebResponse
{
	/**
	 * 保護者確認解除要求
	 */
	public int need_parental_confirm;
	/**
	 * IAPアイテムID
	 */
	public string item_id;
	/**
	 * TN一致確認用ID
	 */
	public string uniq_id;
	        
	public IapAppleStartIapPurchaseAppleResponse()
	{
		need_parental_confirm = 0;
		item_id = string.Empty;
		uniq_id = string.Empty;
		__type = "IapAppleStartIapPurchaseApple";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_IapAppleStartIapPurchaseAppleResponse(dictionary, this);
		while (true) {
			// Exceptions are stored via SetException and parsing stops; C# bars yield return
			// inside a try with a catch.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
