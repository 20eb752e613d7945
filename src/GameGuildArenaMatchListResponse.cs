/*
 * Receives the guild arena match list as an SSvGuildArenaMatchData array. The parser enumerator
 * writes into list as ParseResponse advances it. An exception ends parsing and is stored through
 * SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildArenaMatchListResponse : ServerWebResponse {
	public SSvGuildArenaMatchData[] list;

	public GameGuildArenaMatchListResponse () : base ()
	{
		list = null;
		__type = "GameGuildArenaMatchList";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameGuildArenaMatchListResponse(dictionary, this);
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
