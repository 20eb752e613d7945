/*
 * Holds the item list and the tac_fg flag from the "GameInventoryConsumeList" reply; list starts
 * null and tac_fg at zero until the shared helper runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameInventoryConsumeListResponse : ServerWebResponse
{
	/**
	 * アイテムリスト
	 */
	public SSvInventory[] list;
	/**
	 * 戦術表示
	 */
	public int tac_fg;
	        
	public GameInventoryConsumeListResponse()
	{
		list = null;
		tac_fg = 0;
		__type = "GameInventoryConsumeList";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameInventoryConsumeListResponse(dictionary, this);
		while (true) {
			// C# bans yield return in a try with a catch, so only MoveNext is guarded.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
