/*
 * Holds mem_list from the "GameGuildGetMemberProfileList" reply, null until ParseResponse has the
 * shared helper fill this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildGetMemberProfileListResponse : ServerWebResponse
{
	/**
	 * サークルメンバーリスト
	 */
	public SSvGuildMemberProfileList[] mem_list;
	        
	public GameGuildGetMemberProfileListResponse()
	{
		// Null rather than an empty array, so callers should check before iterating over members.
		mem_list = null;
		__type = "GameGuildGetMemberProfileList";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildGetMemberProfileListResponse(dictionary, this);
		while (true) {
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
