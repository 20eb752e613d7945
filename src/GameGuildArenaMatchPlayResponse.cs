/*
 * Holds the reply to the GameGuildArenaMatchPlay call: a long log_id and the party_own and
 * party_tgt arrays, both null until ParseResponse fills them via ServerResponseParseHelper.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildArenaMatchPlayResponse : ServerWebResponse {
	public long log_id;
	public SSvArenaParty[] party_own;
	public SSvArenaParty[] party_tgt;

	public GameGuildArenaMatchPlayResponse () : base ()
	{
		log_id = 0;
		party_own = null;
		party_tgt = null;
		__type = "GameGuildArenaMatchPlay";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameGuildArenaMatchPlayResponse(dictionary, this);
		while(true) {
			try {
				// An exception from the helper is stored with SetException, and the loop ends.
				if(!_e.MoveNext()) break;
			} catch(Exception e) { 
				SetException(e);
				break;
			}
			
			yield return _e;
		}

	}
}
