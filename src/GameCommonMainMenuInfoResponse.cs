/*
 * Holds the main menu's state from the "GameCommonMainMenuInfo" reply: two typed arrays, many
 * integer counters and flags, an image name and two long time values. The constructor zeroes every
 * scalar, leaves both arrays null and sets image to empty. ParseResponse then steps the shared
 * helper over this instance and stores any exception via SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameCommonMainMenuInfoResponse : ServerWebResponse
{
	/**
	 * 期限付きガシャ情報
	 */
	public SSvTimeLimitGacha[] p_list;
	/**
	 * オファー対象商品リスト
	 */
	public SSvCpProductDataOffer[] offer;
	/**
	 * 購入フラグ
	 */
	public int p_icon;
	/**
	 * 期限
	 */
	public long p_time;
	/**
	 * プレゼントBOX
	 */
	public int present;
	/**
	 * 戦術表示
	 */
	public int tac_fg;
	/**
	 * アルバム
	 */
	public int album_fg;
	/**
	 * 機体改造
	 */
	public int remodel_fg;
	/**
	 * 売却所=機体分解
	 */
	public int sell_fg;
	/**
	 * 機体合成
	 */
	public int combine_fg;
	/**
	 * フレンド数
	 */
	public int f_cnt;
	/**
	 * 新規申請数
	 */
	public int e_new_cnt;
	/**
	 * TSP支払い数
	 */
	public int ts_cnt;
	/**
	 * TSP最大数
	 */
	public int ts_max;
	/**
	 * TPC交換数
	 */
	public int tp_cnt;
	/**
	 * huntery着信
	 */
	public int rc_fg;
	/**
	 * C&S最新回数
	 */
	public int cs_cnt;
	/**
	 * 画像名
	 */
	public string image;
	/**
	 * サーバー時刻
	 */
	public long server_tm;
	        
	public GameCommonMainMenuInfoResponse()
	{
		// Both arrays stay null until parsed, so consumers need a null check.
		p_list = null;
		offer = null;
		p_icon = 0;
		p_time = 0;
		present = 0;
		tac_fg = 0;
		album_fg = 0;
		remodel_fg = 0;
		sell_fg = 0;
		combine_fg = 0;
		f_cnt = 0;
		e_new_cnt = 0;
		ts_cnt = 0;
		ts_max = 0;
		tp_cnt = 0;
		rc_fg = 0;
		cs_cnt = 0;
		image = string.Empty;
		server_tm = 0;
		__type = "GameCommonMainMenuInfo";
	}
	
	// パース
	public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
	{
		// パース
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameCommonMainMenuInfoResponse(dictionary, this);
		while (true) {
			// Only MoveNext is inside the try because C# forbids yield return in a try with a
			// catch.
			try {if(!e.MoveNext()){break;}} catch (Exception ex) {SetException(ex);break;}
			yield return e;
		}
		
	}
}
