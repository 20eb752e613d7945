using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 戦闘終了(対人戦用)
/// </summary>
public class GameQuestVsResultResponse : ServerWebResponse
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
	// 最大3件の次になる内容ID
	public int[] next_id_list;
	// カード配列
	public SSvQuestResultCard[] card;
	// ドロップ報酬
	public SSvQuestResultPrize[] drop;
	// 完了報酬
	public SSvQuestResultPrize[] comp;
	// 初クリア報酬
	public SSvQuestResultPrize[] clear;
	// ボーナス報酬判定で達成したものを含む報酬の配列
	public SSvQuestResultPrize[] bonus;
	// 順位
	public SSvQuestResultRank rank;
	// 成功報酬になったカードID配列
	public int[] pb_cards;
	public string cname;
	public int ctype;
	public float gold_up;
	public float exp_up;
	// 護衛対象のユニットID
	public int raid_unit_id;
	// 護衛対象のLv
	public int raid_lv;
	// こうりんの能力上昇フラグ
	public int kourin_ability_up_flg;
	// 魂ゲージ新規取得状態
	public int is_new_p;
	// 元の襲撃発見ギルトガチャID
	public int gg_id;
	// ウェーブ単位のユニット出現情報配列
	public SSvQuestUnitOpen[] quest_unit;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public GameQuestVsResultResponse()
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
		// 最大3件の次になる内容ID
		next_id_list = null;
		// カード配列
		card = null;
		// ドロップ報酬
		drop = null;
		// 完了報酬
		comp = null;
		// 初クリア報酬
		clear = null;
		// ボーナス報酬判定で達成したものを含む報酬の配列
		bonus = null;
		// 順位
		rank = new SSvQuestResultRank();
		// 成功報酬になったカードID配列
		pb_cards = null;
		cname = "";
		ctype = 0;
		gold_up = 0f;
		exp_up = 0f;
		// 護衛対象のユニットID
		raid_unit_id = 0;
		// 護衛対象のLv
		raid_lv = 0;
		// こうりんの能力上昇フラグ
		kourin_ability_up_flg = 0;
		// 魂ゲージ新規取得状態
		is_new_p = 0;
		// 元の襲撃発見ギルトガチャID
		gg_id = 0;
		// ウェーブ単位のユニット出現情報配列
		quest_unit = null;

		// Type name used to tag this response; it must stay in step with the name the parse helper
		// expects.
		__type = "GameQuestVsResult";
	}

	/// <summary>
	/// JSONパース処理.
	/// </summary>
	/// <returns>The response.</returns>
	/// <param name="dictionary">Dictionary.</param>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Same wrapper as the other result responses: a parse error is recorded through
		// SetException and iteration stops, without rethrowing.
		IEnumerator e1 = ServerResponseParseHelper.ParseClass_GameQuestVsResultResponse(dictionary, this);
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
			// Yields the inner enumerator so a coroutine runner can follow its steps.
			yield return e1;
		}
	}
}
