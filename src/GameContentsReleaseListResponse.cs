/*
 * Holds an int array of content releases, filled by the generated helper as ParseResponse steps
 * through the reply dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameContentsReleaseListResponse : ServerWebResponse {
	/// <summary>
	/// This stays null until parsing assigns it.
	/// </summary>
	public int[] cont_rel;

	public GameContentsReleaseListResponse () : base ()
	{
		cont_rel = null;
		__type = "GameContentsReleaseList";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameContentsReleaseListResponse(dictionary, this);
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
