/*
 * Holds the condition_list integer array from the "GameGuildSearch" reply, null until
 * ParseResponse steps the shared helper over this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildSearchResponse : ServerWebResponse
{
	/**
	 * 検索条件リスト
	 */
	public int[] condition_list;
	        
	public GameGuildSearchResponse()
	{
		condition_list = null;
		__type = "GameGuildSearch";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildSearchResponse(dictionary, this);
		while (true) {
			// Exceptions are stored via SetException, ending iteration early.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
