/*
 * Holds remain_list, an array of long values, from the "GameInventoryConsumeDetail" reply; it is
 * null until the shared helper assigns it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameInventoryConsumeDetailResponse : ServerWebResponse
{
	/**
	 * 資源リスト
	 */
	public long[] remain_list;
	        
	public GameInventoryConsumeDetailResponse()
	{
		remain_list = null;
		__type = "GameInventoryConsumeDetail";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameInventoryConsumeDetailResponse(dictionary, this);
		while (true) {
			// A failing step is recorded via SetException and parsing stops.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
