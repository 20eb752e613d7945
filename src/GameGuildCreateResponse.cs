/*
 * Reply tagged "GameGuildCreate" with no data fields; ParseResponse simply advances the shared
 * helper to its end.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildCreateResponse : ServerWebResponse
{
	public GameGuildCreateResponse()
	{
		__type = "GameGuildCreate";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildCreateResponse(dictionary, this);
		while (true) {
			// A failing step is stored via SetException and stops iteration.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
