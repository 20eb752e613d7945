/*
 * Holds the drama array from the "GameMenuAlbumSenarioPlay" reply, null until ParseResponse steps
 * the shared helper over this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameMenuAlbumSenarioPlayResponse : ServerWebResponse
{
	/**
	 * ドラマID配列
	 */
	public SSvDramaBaseData[] drama;
	        
	public GameMenuAlbumSenarioPlayResponse()
	{
		drama = null;
		__type = "GameMenuAlbumSenarioPlay";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMenuAlbumSenarioPlayResponse(dictionary, this);
		while (true) {
			// C# forbids yield return in a try with a catch, so only MoveNext is guarded; a throw
			// goes to SetException.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
