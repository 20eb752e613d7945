/*
 * Holds three arrays, tu, st and ev, from the "GameMenuAlbumSenario" reply; all begin null until
 * the shared helper, stepped by ParseResponse, assigns them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameMenuAlbumSenarioResponse : ServerWebResponse
{
	/**
	 * コーナードラマ解放リスト
	 */
	public int[] tu;
	/**
	 * ストーリー解放リスト
	 */
	public int[] st;
	/**
	 * イベントシナリオリスト
	 */
	public SSvEventScenario[] ev;
	        
	public GameMenuAlbumSenarioResponse()
	{
		// Any of the three may remain null, so check each one separately.
		tu = null;
		st = null;
		ev = null;
		__type = "GameMenuAlbumSenario";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameMenuAlbumSenarioResponse(dictionary, this);
		while (true) {
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
