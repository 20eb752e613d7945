/*
 * Reply tagged "GameGuildSetProfile" with no data fields; ParseResponse just advances the shared
 * helper and records a failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildSetProfileResponse : ServerWebResponse
{
	public GameGuildSetProfileResponse()
	{
		__type = "GameGuildSetProfile";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildSetProfileResponse(dictionary, this);
		while (true) {
			// C# forbids yield return inside a try with a catch, so only MoveNext is guarded.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
