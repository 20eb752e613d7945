/*
 * Holds the login reply: tutorial step, server and reboot times, stamp and help objects, popup
 * banners, offer IDs, transition bounds and an option array. The constructor zeroes the scalars,
 * nulls the arrays and creates fresh stamp and help objects. ParseResponse then steps the shared
 * helper over this instance and stores any exception via SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameLoginResponse : ServerWebResponse
{
	/**
	 * チュートリアルシーケンス
	 */
	public int tutorial_seq;
	/**
	 * サーバー時刻
	 */
	public long server_tm;
	/**
	 * 終了時刻
	 */
	public long reboot_tm;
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
	 * ユーザーID
	 */
	public int user_id;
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
	public int transition_exec_on;
	/**
	 * 分岐最小値
	 */
	public int transition_min;
	/**
	 * 分岐最大値
	 */
	public int transition_max;
	/**
	 * 事前DL用オプション機能一覧
	 */
	public SSvOptionList[] param_array;
	        
	public GameLoginResponse()
	{
		tutorial_seq = 0;
		server_tm = 0;
		reboot_tm = 0;
		is_stamp = 0;
		// stamp and help are created here rather than left null, so readers can access them even
		// before parsing assigns anything.
		stamp = new SSvLoginStamp();
		help = new SSvHelpPrize();
		user_id = 0;
		popup_list = null;
		is_awake = 0;
		offer_ids = null;
		transition_exec_on = 0;
		transition_min = 0;
		transition_max = 0;
		param_array = null;
		__type = "GameLogin";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameLoginResponse(dictionary, this);
		while (true) {
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
