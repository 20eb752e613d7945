/*
 * Holds req_list from the "GameGuildJoinRequestReject" reply, null by default until ParseResponse
 * steps the shared helper over this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildJoinRequestRejectResponse : ServerWebResponse
{
	/**
	 * 参加申請リスト
	 */
	public SSvGuildJoinRequstList[] req_list;
	        
	public GameGuildJoinRequestRejectResponse()
	{
		req_list = null;
		__type = "GameGuildJoinRequestReject";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildJoinRequestRejectResponse(dictionary, this);
		while (true) {
			// Only MoveNext is in the try because C# forbids yield return in a try with a catch.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
