/*
 * Holds the arena parts trader listing: four ints, the parts array, r_time and list_cp, all zero
 * or null until ServerResponseParseHelper fills them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameTraderForArenaPartsResponse : ServerWebResponse {
	public int ma;
	public int mb;
	public int mc;
	public int md;
	public SSvTraderArenaParts[] parts;
	public long r_time;
	public int list_cp;

	public GameTraderForArenaPartsResponse () : base ()
	{
		ma = 0;
		mb = 0;
		mc = 0;
		md = 0;
		parts = null;
		r_time = 0;
		list_cp = 0;
		__type = "GameTraderForArenaParts";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameTraderForArenaPartsResponse(dictionary, this);
		while(true) {
			try {
				if(!_e.MoveNext()) break;
			} catch(Exception e) { 
				SetException(e);
				break;
			}
			
			// Each step yields the helper's enumerator object itself, not its Current value.
			yield return _e;
		}

	}
}
