using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 戦闘終了(個人戦用)
/// </summary>
public class GameQuestArenaSeihaResultResponse : ServerWebResponse
{
	// プレイヤー経験値
	public int exp;
	// スキル経験値
	public int skill_exp;
	// カード経験値
	public int card_exp;
	// 所持金
	public int gold;
	// 報酬(Gold)取得前の所持金
	public int before_gold;
	// 報酬(Gold)取得後の所持金
	public int after_gold;
	// 獲得経験値計算前
	public int before_exp;
	// 獲得経験値計算後
	public int after_exp;
	// 次になる内容ID
	public int next_id;
	// 追加でOPENされる内容ID配列
	public int[] open_id_list;
	// カード配列
	public SSvQuestResultCard[] card;
	// 初クリア報酬
	public SSvQuestResultPrize[] clear;
	public string cname;
	public int ctype;
	public float gold_up;
	public float exp_up;
	// 護衛対象のユニットID
	public int raid_unit_id;
	// 護衛対象のLv
	public int raid_lv;
	// オファー対象スキル
	public SSvCpProductDataOffer[] offer;
	// 魂ゲージ新規取得状態
	public int is_new_p;
	// 元の襲撃発見ギルトガチャID
	public int gg_id;
	// ウェーブ単位のユニット出現情報配列
	public SSvQuestUnitOpen[] quest_unit;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public GameQuestArenaSeihaResultResponse()
	{
		// プレイヤー経験値
		exp = 0;
		// スキル経験値
		skill_exp = 0;
		// カード経験値
		card_exp = 0;
		// 所持金
		gold = 0;
		// 報酬(Gold)取得前の所持金
		before_gold = 0;
		// 報酬(Gold)取得後の所持金
		after_gold = 0;
		// 獲得経験値計算前
		before_exp = 0;
		// 獲得経験値計算後
		after_exp = 0;
		// 次になる内容ID
		next_id = 0;
		// 追加でOPENされる内容ID配列
		open_id_list = null;
		// カード配列
		card = null;
		// 初クリア報酬
		clear = null;
		cname = "";
		ctype = 0;
		gold_up = 0f;
		exp_up = 0f;
		// 護衛対象のユニットID
		raid_unit_id = 0;
		// 護衛対象のLv
		raid_lv = 0;
		// オファー対象スキル
		offer = null;
		// 魂ゲージ新規取得状態
		is_new_p = 0;
		// 元の襲撃発見ギルトガチャID
		gg_id = 0;
		// ウェーブ単位のユニット出現情報配列
		quest_unit = null;

		// Type name used to tag this response; it must stay in step with the name the parse helper
		// expects.
		__type = "GameQuestArenaSeihaResult";
	}

	/// <summary>
	/// JSONパース処理.
	/// </summary>
	/// <returns>The response.</returns>
	/// <param name="dictionary">Dictionary.</param>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Runs the helper step by step; an exception is stored with SetException and ends the
		// parse instead of reaching the caller's coroutine.
		IEnumerator e1 = ServerResponseParseHelper.ParseClass_GameQuestArenaSeihaResultResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e1.MoveNext())
				{break;}
			}
			catch (Exception ex)
			{
				this.SetException(ex);
				break;
			}
			// Yields the inner enumerator itself so the caller can drive nested steps.
			yield return e1;
		}
	}
}
