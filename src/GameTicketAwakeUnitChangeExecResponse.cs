/*
 * Holds the reply to the GameTicketAwakeUnitChangeExec call: one get_card, one pb_card and an
 * offer array, filled by ParseResponse through ServerResponseParseHelper.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameTicketAwakeUnitChangeExecResponse : ServerWebResponse {
	public SSvGetCard get_card;
	public SSvPresentCard pb_card;
	public SSvCpProductDataOffer[] offer;

	public GameTicketAwakeUnitChangeExecResponse () : base ()
	{
		// Both card fields start as new objects, so they are not null before parsing; offer starts
		// null.
		get_card = new SSvGetCard ();
		pb_card = new SSvPresentCard ();
		offer = null;
		__type = "GameTicketAwakeUnitChangeExec";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameTicketAwakeUnitChangeExecResponse(dictionary, this);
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
