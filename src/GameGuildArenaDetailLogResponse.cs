/*
 * Holds the reply to the GameGuildArenaDetailLog call: a long log_id, the type, rslt and
 * info_state numbers, and arrays of user info, both parties and both sides' defeat info, all
 * filled by ParseResponse through ServerResponseParseHelper.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildArenaDetailLogResponse : ServerWebResponse {
	public long log_id;
	public int type;
	public int rslt;
	public SSvArenaDetailLogInfo[] user_info_list;
	public SSvArenaParty[] party_own;
	public SSvArenaParty[] party_tgt;
	public int info_state;
	public SSvArenaDefeatInfo[] own_info_list;
	public SSvArenaDefeatInfo[] tgt_info_list;

	public GameGuildArenaDetailLogResponse () : base ()
	{
		log_id = 0;
		type = 0;
		rslt = 0;
		// Arrays start as null, not empty.
		user_info_list = null;
		party_own = null;
		party_tgt = null;
		info_state = 0;
		own_info_list = null;
		tgt_info_list = null;
		__type = "GameGuildArenaDetailLog";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameGuildArenaDetailLogResponse(dictionary, this);
		while(true) {
			// Only MoveNext is inside the try because C# allows no yield return in a try that has
			// a catch; an exception goes to SetException and ends the loop.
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
