/*
 * Holds guild_id and the condition_list array from the "GameGuildGet" reply; the id starts at 0
 * and the array null until the shared helper runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildGetResponse : ServerWebResponse
{
	/**
	 * サークルID
	 */
	public int guild_id;
	/**
	 * 検索条件リスト
	 */
	public int[] condition_list;
	        
	public GameGuildGetResponse()
	{
		guild_id = 0;
		condition_list = null;
		__type = "GameGuildGet";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildGetResponse(dictionary, this);
		while (true) {
			// An exception from a step is recorded, then parsing stops.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
