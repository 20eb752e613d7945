/*
 * Reply tagged "GameGuildLeave" with no data fields; parsing only steps the shared helper through
 * to the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildLeaveResponse : ServerWebResponse
{
	public GameGuildLeaveResponse()
	{
		__type = "GameGuildLeave";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildLeaveResponse(dictionary, this);
		while (true) {
			// A throw is passed to SetException and halts the loop.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
