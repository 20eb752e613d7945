/*
 * Holds the limit integer from the "IapUserAgeChangeExec" reply; it is zero until ParseResponse
 * steps the shared helper over this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class IapUserAgeChangeExecResponse : ServerWebResponse
{
	/**
	 * 購入リミット
	 */
	public int limit;
	        
	public IapUserAgeChangeExecResponse()
	{
		limit = 0;
		__type = "IapUserAgeChangeExec";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_IapUserAgeChangeExecResponse(dictionary, this);
		while (true) {
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			// Yields the helper enumerator itself on each step, not its Current.
			yield return e;
		}
		
	}
}
