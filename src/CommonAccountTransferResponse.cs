/*
 * Holds a year, month and day from the "CommonAccountTransfer" reply; all three start at zero,
 * then ParseResponse steps the shared helper, passing this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class CommonAccountTransferResponse : ServerWebResponse
{
	/**
	 * 年
	 */
	public int year;
	/**
	 * 月
	 */
	public int month;
	/**
	 * 日
	 */
	public int day;
	        
	public CommonAccountTransferResponse()
	{
		year = 0;
		month = 0;
		day = 0;
		__type = "CommonAccountTransfer";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_CommonAccountTransferResponse(dictionary, this);
		while (true) {
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			// Yields the helper enumerator itself on each step, not its Current.
			yield return e;
		}
		
	}
}
