/*
 * Holds a parts trade result with the same five int fields as GameTraderExecForArenaPartsResponse,
 * filled by its own ServerResponseParseHelper method.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameTraderExecForPartsResponse : ServerWebResponse {
	public int id;
	public int ma;
	public int mb;
	public int mc;
	public int md;

	public GameTraderExecForPartsResponse () : base ()
	{
		id = 0;
		ma = 0;
		mb = 0;
		mc = 0;
		md = 0;
		__type = "GameTraderExecForParts";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameTraderExecForPartsResponse(dictionary, this);
		while(true) {
			try {
				if(!_e.MoveNext()) break;
			} catch(Exception e) { 
				// An exception thrown by a parse step is recorded with SetException and ends the
				// loop, instead of escaping the coroutine.
				SetException(e);
				break;
			}
			
			yield return _e;
		}

	}
}
