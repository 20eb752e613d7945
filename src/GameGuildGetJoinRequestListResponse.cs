/*
 * Holds req_list from the "GameGuildGetJoinRequestList" reply; the array is null until the shared
 * helper, stepped by ParseResponse, assigns it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildGetJoinRequestListResponse : ServerWebResponse
{
	/**
	 * 参加申請リスト
	 */
	public SSvGuildJoinRequstList[] req_list;
	        
	public GameGuildGetJoinRequestListResponse()
	{
		req_list = null;
		__type = "GameGuildGetJoinRequestList";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildGetJoinRequestListResponse(dictionary, this);
		while (true) {
			// A throwing step goes to SetException, and the loop exits so nothing further is
			// parsed.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
