/*
 * Reply object tagged "GameBannerLog" with no payload; parsing only advances the shared helper
 * step by step.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameBannerLogResponse : ServerWebResponse
{
	public GameBannerLogResponse()
	{
		__type = "GameBannerLog";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameBannerLogResponse(dictionary, this);
		while (true) {
			// A throwing step is passed to SetException and ends the loop.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
