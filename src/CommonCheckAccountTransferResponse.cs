/*
 * Carries two integer flags from the "CommonCheckAccountTransfer" reply, both zero until
 * ParseResponse steps the shared helper, given this instance, to its end.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class CommonCheckAccountTransferResponse : ServerWebResponse
{
	/**
	 * クロスログインと引き継ぎを同時に使用したフラグ
	 */
	public int flag_other_platform;
	/**
	 * クロスログインと引き継ぎを併用した非引き継ぎアカウントフラグ
	 */
	public int flag_cross_platform_disabled;
	        
	public CommonCheckAccountTransferResponse()
	{
		flag_other_platform = 0;
		flag_cross_platform_disabled = 0;
		__type = "CommonCheckAccountTransfer";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_CommonCheckAccountTransferResponse(dictionary, this);
		while (true) {
			// An exception from any step goes to SetException and stops iteration, so later steps
			// never run.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
