/*
 * Holds the reply to the GameRingChangeExec call: the get_cards and pb_cards arrays, one
 * SSvRingList, gg_id and an offer array, filled by ParseResponse through
 * ServerResponseParseHelper.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameRingChangeExecResponse : ServerWebResponse {
	public SSvGetCard[] get_cards;
	public SSvPresentCard[] pb_cards;
	public SSvRingList list;
	public int gg_id;
	public SSvCpProductDataOffer[] offer;

	public GameRingChangeExecResponse () : base ()
	{
		get_cards = null;
		pb_cards = null;
		// list is a single object built up front, so unlike the arrays it is not null before
		// parsing.
		list = new SSvRingList ();
		gg_id = 0;
		offer = null;
		__type = "GameRingChangeExec";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameRingChangeExecResponse(dictionary, this);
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
