/*
 * Holds the reply of the GameContentsStatus call: three byte flags that start at 0. ParseResponse
 * fills them through the helper's enumerator, and a parse exception goes to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameContentsStatusResponse : ServerWebResponse {
	/// <summary>
	/// These are byte, not int, so any code that reads them compares against byte values.
	/// </summary>
	public byte is_open_arena;
	public byte is_open_seiha;
	public byte is_open_multi;

	public GameContentsStatusResponse () : base ()
	{
		is_open_arena = 0;
		is_open_seiha = 0;
		is_open_multi = 0;
		__type = "GameContentsStatus";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameContentsStatusResponse(dictionary, this);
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
