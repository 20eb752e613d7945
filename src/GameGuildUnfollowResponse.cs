/*
 * Reply tagged "GameGuildUnfollow" with no data fields; ParseResponse steps the shared helper
 * until it is done or throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildUnfollowResponse : ServerWebResponse
{
	public GameGuildUnfollowResponse()
	{
		__type = "GameGuildUnfollow";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildUnfollowResponse(dictionary, this);
		while (true) {
			// A thrown exception goes to SetException and ends the loop.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
