/*
 * Holds list from the "GameInventoryPartsList" reply, null until ParseResponse steps the shared
 * helper over this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameInventoryPartsListResponse : ServerWebResponse
{
	/**
	 * パーツリスト
	 */
	public SSvInventoryParts[] list;
	        
	public GameInventoryPartsListResponse()
	{
		list = null;
		__type = "GameInventoryPartsList";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameInventoryPartsListResponse(dictionary, this);
		while (true) {
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			// Yields the helper enumerator itself once per successful step, not its Current.
			yield return e;
		}
		
	}
}
