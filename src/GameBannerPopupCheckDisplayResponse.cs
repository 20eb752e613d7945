/*
 * Holds the reply of the GameBannerPopupCheckDisplay call. It has no fields of its own, but
 * ParseResponse still steps the helper's enumerator, so a parse failure reaches SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameBannerPopupCheckDisplayResponse : ServerWebResponse {

	public GameBannerPopupCheckDisplayResponse () : base ()
	{
		__type = "GameBannerPopupCheckDisplay";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		// The helper is given this object even though there are no fields to fill.
		var _e = ServerResponseParseHelper.ParseClass_GameBannerPopupCheckDisplayResponse(dictionary, this);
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
