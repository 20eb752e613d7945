/*
 * Receives the guild arena log as an SSvArenaLogList array, which is null until the parser fills
 * it. ParseResponse steps the enumerator from ServerResponseParseHelper and records any thrown
 * exception with SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildArenaLogResponse : ServerWebResponse {
	public SSvArenaLogList[] list;

	public GameGuildArenaLogResponse () : base ()
	{
		list = null;
		__type = "GameGuildArenaLog";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameGuildArenaLogResponse(dictionary, this);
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
