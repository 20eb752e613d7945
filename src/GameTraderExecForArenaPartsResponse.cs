/*
 * Holds the reply to the GameTraderExecForArenaParts call: an id and four ints, ma to md, all zero
 * until ParseResponse fills them through ServerResponseParseHelper.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameTraderExecForArenaPartsResponse : ServerWebResponse {
	public int id;
	public int ma;
	public int mb;
	public int mc;
	public int md;

	public GameTraderExecForArenaPartsResponse () : base ()
	{
		id = 0;
		ma = 0;
		mb = 0;
		mc = 0;
		md = 0;
		__type = "GameTraderExecForArenaParts";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameTraderExecForArenaPartsResponse(dictionary, this);
		while(true) {
			try {
				// An exception in a parse step is stored by SetException and ends the loop.
				if(!_e.MoveNext()) break;
			} catch(Exception e) { 
				SetException(e);
				break;
			}
			
			yield return _e;
		}

	}
}
