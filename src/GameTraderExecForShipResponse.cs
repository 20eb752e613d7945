/*
 * Holds the reply to the GameTraderExecForShip call: id, lv, the values ma to md with their next_
 * counterparts, and an SSvCaptain cap, all filled by ParseResponse through
 * ServerResponseParseHelper.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameTraderExecForShipResponse : ServerWebResponse {
	public int id;
	public int lv;
	public int ma;
	public int mb;
	public int mc;
	public int md;
	public int next_ma;
	public int next_mb;
	public int next_mc;
	public int next_md;
	public SSvCaptain cap;

	public GameTraderExecForShipResponse () : base ()
	{
		id = 0;
		lv = 0;
		ma = 0;
		mb = 0;
		mc = 0;
		md = 0;
		next_ma = 0;
		next_mb = 0;
		next_mc = 0;
		next_md = 0;
		// cap is the one field built as an object, so it is never null before parsing.
		cap = new SSvCaptain ();
		__type = "GameTraderExecForShip";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameTraderExecForShipResponse(dictionary, this);
		while(true) {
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
