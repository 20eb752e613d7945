/*
 * Reply object tagged "GameGuildArenaMatchResult" with no data fields; ParseResponse only steps
 * the shared helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildArenaMatchResultResponse : ServerWebResponse
{
	public GameGuildArenaMatchResultResponse()
	{
		__type = "GameGuildArenaMatchResult";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildArenaMatchResultResponse(dictionary, this);
		while (true) {
			// Exceptions go to SetException and break the loop instead of escaping the iterator.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
