/*
 * Reply tagged "GameGuildFollow" with no data fields; ParseResponse just advances the shared
 * helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildFollowResponse : ServerWebResponse
{
	public GameGuildFollowResponse()
	{
		__type = "GameGuildFollow";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildFollowResponse(dictionary, this);
		while (true) {
			// Only MoveNext is guarded, since C# forbids yield return in a try with a catch.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
