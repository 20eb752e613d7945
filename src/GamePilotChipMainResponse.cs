/*
 * Holds list and the tpc_fg flag from the "GamePilotChipMain" reply; list starts null and tpc_fg
 * at zero until the shared helper fills this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GamePilotChipMainResponse : ServerWebResponse
{
	/**
	 * PC一覧
	 */
	public SSvPilotChipMainList[] list;
	/**
	 * TPC表示
	 */
	public int tpc_fg;
	        
	public GamePilotChipMainResponse()
	{
		list = null;
		tpc_fg = 0;
		__type = "GamePilotChipMain";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GamePilotChipMainResponse(dictionary, this);
		while (true) {
			// A throwing step is recorded and parsing stops there.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
