/*
 * Holds drama_list from the "GameDramaList" reply, an array that stays null until the shared
 * helper assigns it during ParseResponse.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameDramaListResponse : ServerWebResponse
{
	/**
	 * ドラマ再生リスト
	 */
	public SSvDramaCheck[] drama_list;
	        
	public GameDramaListResponse()
	{
		drama_list = null;
		__type = "GameDramaList";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameDramaListResponse(dictionary, this);
		while (true) {
			// A throw inside a step is recorded and halts parsing.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
