/*
 * Result of UnitSetArenaPartsExec: gold and the updated unit, which default to 0 and an empty
 * SSvUnit. ParseResponse steps the generated parser and yields each step. On an exception it
 * stores the exception with SetException and stops instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections;

// Game/UnitSetArenaPartsExec

// Response
public class GameUnitSetArenaPartsExecResponse : ServerWebResponse
{
	public int gold;
	public SSvUnit unit;

	public GameUnitSetArenaPartsExecResponse()
	{
		gold = (int)0;
		unit = new SSvUnit() ;
		__type = "GameUnitSetArenaPartsExec";
	}

	public override IEnumerator ParseResponse(Dictionary<string,object> dictionary)
	{
		IEnumerator __e = ServerResponseParseHelper.ParseClass_GameUnitSetArenaPartsExecResponse(dictionary, this);
		while(true) {
		try {
			if (!__e.MoveNext()) break;
		} catch(Exception e) {
			SetException(e);
			break;
		};
		yield return __e;
		}
	}
}
