/*
 * Holds the account_id string from the "DbgDbgRegistAccount" reply; it starts empty rather than
 * null.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class DbgDbgRegistAccountResponse : ServerWebResponse
{
	/**
	 * アカウントID
	 */
	public string account_id;
	        
	public DbgDbgRegistAccountResponse()
	{
		account_id = string.Empty;
		__type = "DbgDbgRegistAccount";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_DbgDbgRegistAccountResponse(dictionary, this);
		// Loops until the helper reports no more steps or throws; each throw is stored via
		// SetException.
		while (true) {
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
