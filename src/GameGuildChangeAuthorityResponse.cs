/*
 * Holds mem_list from the "GameGuildChangeAuthority" reply; it is null until ParseResponse steps
 * the shared helper over this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildChangeAuthorityResponse : ServerWebResponse
{
	/**
	 * サークルメンバーリスト
	 */
	public SSvGuildMemberProfileList[] mem_list;
	        
	public GameGuildChangeAuthorityResponse()
	{
		mem_list = null;
		__type = "GameGuildChangeAuthority";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildChangeAuthorityResponse(dictionary, this);
		while (true) {
			// C# disallows yield return inside a try with a catch, so only MoveNext is guarded.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
