/*
 * Holds the is_join integer from the "GameGuildJoinRequest" reply; it starts at 0 until the shared
 * helper sets it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildJoinRequestResponse : ServerWebResponse
{
	/**
	 * 参加フラグ(1:成功,0:失敗)
	 */
	public int is_join;
	        
	public GameGuildJoinRequestResponse()
	{
		// With the default 0, a reply that never sets is_join reads the same as a failed join.
		is_join = 0;
		__type = "GameGuildJoinRequest";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildJoinRequestResponse(dictionary, this);
		while (true) {
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
