/*
 * Holds the chip list and the rc_fg flag from the "GameInventoryPilotChipList" reply; the list
 * starts null and rc_fg at zero until the shared helper, given this instance, sets them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameInventoryPilotChipListResponse : ServerWebResponse
{
	/**
	 * PC所持リスト
	 */
	public SSvInventoryPilotChip[] list;
	/**
	 * Huntery着信
	 */
	public int rc_fg;
	        
	public GameInventoryPilotChipListResponse()
	{
		list = null;
		rc_fg = 0;
		__type = "GameInventoryPilotChipList";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameInventoryPilotChipListResponse(dictionary, this);
		while (true) {
			// Exceptions are stored via SetException and stop parsing.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
