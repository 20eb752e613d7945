/*
 * Receives the gacha list reply as two arrays, ids and items. Both stay null until
 * ServerResponseParseHelper fills them during ParseResponse, and a failed step is recorded with
 * SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGachaListResponse : ServerWebResponse {
	public int[] ids;
	public SSvGachaItem[] items;

	public GameGachaListResponse () : base ()
	{
		ids = null;
		items = null;
		__type = "GameGachaList";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameGachaListResponse(dictionary, this);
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
