/*
 * Reply for GamePremiumFree with no fields of its own; parsing only runs the helper's enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GamePremiumFreeResponse : ServerWebResponse {

	public GamePremiumFreeResponse () : base ()
	{
		__type = "GamePremiumFree";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GamePremiumFreeResponse(dictionary, this);
		while(true) {
			try {
				if(!_e.MoveNext()) break;
			} catch(Exception e) { 
				SetException(e);
				break;
			}
			
			// Each step yields the helper's enumerator object itself, not its Current value.
			yield return _e;
		}

	}
}
