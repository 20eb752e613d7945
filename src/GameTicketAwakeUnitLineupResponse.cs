/*
 * Holds a ticket unit lineup reply that ServerResponseParseHelper fills in; card_list stays null
 * if the parse does not set it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameTicketAwakeUnitLineupResponse : ServerWebResponse {
	public long now;
	public SSvTicketUnitList[] card_list;
	public int ticket_num;
	public int is_new;

	public GameTicketAwakeUnitLineupResponse () : base ()
	{
		now = 0;
		card_list = null;
		ticket_num = 0;
		is_new = 0;
		__type = "GameTicketAwakeUnitLineup";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameTicketAwakeUnitLineupResponse(dictionary, this);
		while(true) {
			// Only MoveNext sits inside the try, because C# forbids yield return inside a try
			// block that has a catch clause.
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
