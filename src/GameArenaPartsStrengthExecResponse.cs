/*
 * Holds the reply of the GameArenaPartsStrengthExec call. ParseResponse steps the enumerator from
 * ServerResponseParseHelper, which fills these fields in place; an exception from it is passed to
 * SetException and ends the parse.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameArenaPartsStrengthExecResponse : ServerWebResponse {
	public int lvup;
	public int gold;
	public SSvUnit unit;
	public SSvArenaPartsStrength[] list;
	public int err;

	public GameArenaPartsStrengthExecResponse () : base ()
	{
		lvup = 0;
		gold = 0;
		// unit starts as an empty SSvUnit, so it is never null before parsing. list starts null
		// and needs a null check.
		unit = new SSvUnit ();
		list = null;
		err = 0;
		__type = "GameArenaPartsStrengthExec";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameArenaPartsStrengthExecResponse(dictionary, this);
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
