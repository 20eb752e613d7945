/*
 * Holds guild_list from the "GameGuildSearchResult" reply; the array stays null unless the shared
 * helper, run by ParseResponse, assigns it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildSearchResultResponse : ServerWebResponse
{
	/**
	 * サークル一覧
	 */
	public SSvGuildList[] guild_list;
	        
	public GameGuildSearchResultResponse()
	{
		guild_list = null;
		__type = "GameGuildSearchResult";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildSearchResultResponse(dictionary, this);
		while (true) {
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			// Each yield returns the helper enumerator object, not its Current.
			yield return e;
		}
		
	}
}
