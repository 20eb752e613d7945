/*
 * Reply with no fields of its own. Parsing runs the helper over the dictionary and records any
 * exception on the response.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameContentsReleaseViewResponse : ServerWebResponse {

	public GameContentsReleaseViewResponse () : base ()
	{
		__type = "GameContentsReleaseView";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameContentsReleaseViewResponse(dictionary, this);
		while(true) {
			try {
				if(!_e.MoveNext()) break;
			} catch(Exception e) { 
				SetException(e);
				break;
			}
			
			// Each yield passes back the helper's enumerator object.
			yield return _e;
		}

	}
}
