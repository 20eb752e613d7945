/*
 * Holds the ship trader listing, four int counts and a ships array that starts as null, parsed
 * step by step through ServerResponseParseHelper.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameTraderForShipResponse : ServerWebResponse {
	public int ma;
	public int mb;
	public int mc;
	public int md;
	public SSvTraderShip[] ships;

	public GameTraderForShipResponse () : base ()
	{
		ma = 0;
		mb = 0;
		mc = 0;
		md = 0;
		ships = null;
		// The type tag is the class name without the Response suffix.
		__type = "GameTraderForShip";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameTraderForShipResponse(dictionary, this);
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
