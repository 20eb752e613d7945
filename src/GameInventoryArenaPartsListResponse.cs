/*
 * Holds the list and c_list arrays from the "GameInventoryArenaPartsList" reply; both start null
 * until ParseResponse steps the shared helper over this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameInventoryArenaPartsListResponse : ServerWebResponse
{
	/**
	 * 強化パーツリスト
	 */
	public SSvInventoryArenaParts[] list;
	/**
	 * キャンペーン最新リスト
	 */
	public SSvCampaignList[] c_list;
	        
	public GameInventoryArenaPartsListResponse()
	{
		// Each array is null, not empty, so both need null checks before use.
		list = null;
		c_list = null;
		__type = "GameInventoryArenaPartsList";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameInventoryArenaPartsListResponse(dictionary, this);
		while (true) {
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
