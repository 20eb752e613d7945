/*
 * Holds account_id from the "GameRegistAccount" reply; it starts as an empty string rather than
 * null until the shared helper sets it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameRegistAccountResponse : ServerWebResponse
{
	/**
	 * アカウントID
	 */
	public string account_id;
	        
	public GameRegistAccountResponse()
	{
		account_id = string.Empty;
		__type = "GameRegistAccount";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameRegistAccountResponse(dictionary, this);
		while (true) {
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			// Yields the helper enumerator itself after each step, not its Current.
			yield return e;
		}
		
	}
}
