/*
 * Holds mem_list and req_list from the "GameGuildJoinRequestAccept" reply; both arrays start null
 * and stay so unless the shared helper, stepped by ParseResponse, assigns them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildJoinRequestAcceptResponse : ServerWebResponse
{
	/**
	 * サークルメンバーリスト
	 */
	public SSvGuildMemberProfileList[] mem_list;
	/**
	 * 参加申請リスト
	 */
	public SSvGuildJoinRequstList[] req_list;
	        
	public GameGuildJoinRequestAcceptResponse()
	{
		mem_list = null;
		req_list = null;
		__type = "GameGuildJoinRequestAccept";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildJoinRequestAcceptResponse(dictionary, this);
		while (true) {
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			// Yields the helper enumerator itself after each successful step.
			yield return e;
		}
		
	}
}
