/*
 * Holds mem_list from the "GameGuildFired" reply, null by default; ParseResponse steps the shared
 * helper with this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildFiredResponse : ServerWebResponse
{
	/**
	 * サークルメンバーリスト
	 */
	public SSvGuildMemberProfileList[] mem_list;
	        
	public GameGuildFiredResponse()
	{
		mem_list = null;
		__type = "GameGuildFired";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildFiredResponse(dictionary, this);
		while (true) {
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			// Yields the helper enumerator, not its Current, once per successful step.
			yield return e;
		}
		
	}
}
