/*
 * Holds the four int fields of the GamePilotChipChangeExec reply, all zero until the parse helper
 * fills them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GamePilotChipChangeExecResponse : ServerWebResponse {
	public int bid;
	public int uid;
	public int is_new;
	public int gg_id;

	public GamePilotChipChangeExecResponse () : base ()
	{
		bid = 0;
		uid = 0;
		is_new = 0;
		gg_id = 0;
		__type = "GamePilotChipChangeExec";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GamePilotChipChangeExecResponse(dictionary, this);
		while(true) {
			try {
				// MoveNext sits alone in the try because C# forbids yield return inside a try that
				// has a catch.
				if(!_e.MoveNext()) break;
			} catch(Exception e) { 
				SetException(e);
				break;
			}
			
			yield return _e;
		}

	}
}
