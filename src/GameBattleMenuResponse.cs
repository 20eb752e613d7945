/*
 * Holds the info array from the "GameBattleMenu" reply; it stays null unless the parse helper,
 * handed this instance, assigns it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameBattleMenuResponse : ServerWebResponse
{
	/**
	 * バトルメニューボタンリスト
	 */
	public SSvBattleMenuInfo[] info;
	        
	public GameBattleMenuResponse()
	{
		// Starts null, not empty, so readers should check before iterating.
		info = null;
		__type = "GameBattleMenu";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameBattleMenuResponse(dictionary, this);
		while (true) {
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
