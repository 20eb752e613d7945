/*
 * Holds the two arena party arrays, own and target, from the "GameGuildArenaPartyList" reply; both
 * are null until the shared helper, stepped by ParseResponse, fills this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildArenaPartyListResponse : ServerWebResponse
{
	/**
	 * 攻撃側パーティ一覧
	 */
	public SSvArenaParty[] party_own;
	/**
	 * 防衛側パーティ一覧
	 */
	public SSvArenaParty[] party_tgt;
	        
	public GameGuildArenaPartyListResponse()
	{
		// Null, not empty, so each side needs its own null check.
		party_own = null;
		party_tgt = null;
		__type = "GameGuildArenaPartyList";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildArenaPartyListResponse(dictionary, this);
		while (true) {
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
