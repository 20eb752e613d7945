/*
 * Holds id, title and story from the "GameDramaBase" reply; id starts at 0 and both strings empty
 * until ParseResponse steps the shared helper over this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameDramaBaseResponse : ServerWebResponse
{
	/**
	 * ドラマサーバーID
	 */
	public int id;
	/**
	 * タイトル
	 */
	public string title;
	/**
	 * あらすじ
	 */
	public string story;
	        
	public GameDramaBaseResponse()
	{
		id = 0;
		title = string.Empty;
		story = string.Empty;
		__type = "GameDramaBase";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameDramaBaseResponse(dictionary, this);
		while (true) {
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			// Each yield hands back the helper enumerator object, not its Current.
			yield return e;
		}
		
	}
}
