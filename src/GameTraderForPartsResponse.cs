/*
 * Holds the parts trader listing; parts stays null when the reply does not set it, so readers must
 * check it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameTraderForPartsResponse : ServerWebResponse {
	public int ma;
	public int mb;
	public int mc;
	public int md;
	public SSvTraderParts[] parts;

	public GameTraderForPartsResponse () : base ()
	{
		ma = 0;
		mb = 0;
		mc = 0;
		md = 0;
		parts = null;
		__type = "GameTraderForParts";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameTraderForPartsResponse(dictionary, this);
		while(true) {
			// An exception from a parse step goes to SetException and stops the loop, so no later
			// step of the helper runs.
			try {
				if(!_e.MoveNext()) break;
			} catch(Exception e) { 
				SetException(e);
				break;
			}
			
			yield return _e;
		}

	}
}
