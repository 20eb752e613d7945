/*
 * Reply tagged "GameTransitionLog" with no data fields; ParseResponse only advances the shared
 * helper to completion.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameTransitionLogResponse : ServerWebResponse
{
	public GameTransitionLogResponse()
	{
		__type = "GameTransitionLog";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameTransitionLogResponse(dictionary, this);
		while (true) {
			// Only MoveNext is guarded, since C# bans yield return in a try with a catch.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
