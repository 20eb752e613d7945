/*
 * Holds guild_list plus the counts flw_num and max_flw_num from the "GameGuildFollowList" reply;
 * the list starts null and both counts at zero until the shared helper runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildFollowListResponse : ServerWebResponse
{
	/**
	 * サークル一覧
	 */
	public SSvGuildList[] guild_list;
	/**
	 * フォロー数
	 */
	public int flw_num;
	/**
	 * フォロー最大数
	 */
	public int max_flw_num;
	        
	public GameGuildFollowListResponse()
	{
		guild_list = null;
		flw_num = 0;
		max_flw_num = 0;
		__type = "GameGuildFollowList";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildFollowListResponse(dictionary, this);
		while (true) {
			// Any exception from a step is recorded and ends parsing early.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
