/*
 * Holds the login stamp reply: a stamp flag, stamp and help objects, popup banners, an awake flag
 * and offer IDs, all of which also appear on GameLoginResponse. Scalars start at zero and arrays
 * null, and ParseResponse steps the shared helper over this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameLoginStampResponse : ServerWebResponse
{
	/**
	 * ログインボーナス存在フラグ
	 */
	public int is_stamp;
	/**
	 * ログインスタンプ情報
	 */
	public SSvLoginStamp stamp;
	/**
	 * 支援者リスト情報
	 */
	public SSvHelpPrize help;
	/**
	 * ポップアップバナー一覧
	 */
	public SSvPopupBanner[] popup_list;
	/**
	 * 覚醒表示フラグ
	 */
	public int is_awake;
	/**
	 * 配布済みオファーID一覧
	 */
	public long[] offer_ids;
	        
	public GameLoginStampResponse()
	{
		is_stamp = 0;
		// These are fresh instances, so stamp and help are never null before parsing.
		stamp = new SSvLoginStamp();
		help = new SSvHelpPrize();
		popup_list = null;
		is_awake = 0;
		offer_ids = null;
		__type = "GameLoginStamp";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameLoginStampResponse(dictionary, this);
		while (true) {
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
