/*
 * Holds the "CommonAccountTransferPasswordRegist" reply, which has no data fields; parsing just
 * steps the shared helper and records any exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class CommonAccountTransferPasswordRegistResponse : ServerWebResponse
{
	public CommonAccountTransferPasswordRegistResponse()
	{
		__type = "CommonAccountTransferPasswordRegist";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_CommonAccountTransferPasswordRegistResponse(dictionary, this);
		while (true) {
			// Only MoveNext is guarded, since C# bans yield return inside a try that has a catch.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
