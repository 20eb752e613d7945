/*
 * Holds the server's reply to a finished quest: exp and gold gained with before and after totals,
 * next IDs, card, drop, completion, clear and bonus prizes, rank, touha_fever values, raid boss
 * values, ability-unlock flags, ticket offers and quest unit openings. The constructor gives each
 * field an empty default and sets the type tag. ParseResponse then fills the fields from the
 * decoded dictionary by stepping ServerResponseParseHelper's coroutine. PanelResultManager reads
 * drop, touha_fever_now and the three ability flags from it when it builds the item list.
 */
using System.Collections;
using System.Collections.Generic;

public class GameQuestResultResponse : ServerWebResponse{
        
										// 獲得経験値
	public int exp;
							
										// 獲得スキル経験値
	public int skill_exp;
							
										// 獲得カード経験値
	public int card_exp;
							
										// 獲得ゴールド
	public int gold;
							
										// クエスト開始前のゴールド
	public int before_gold;
							
										// クエスト開始後のゴールド
	public int after_gold;
							
										// クエスト開始前の経験値
	public int before_exp;
							
										// クエスト開始後の経験値
	public int after_exp;
							
										// クエスト開始後のnext_id
	public int[] next_id_list;

										// カード
	public SSvQuestResultCard[] card;
							
										// ドロップ報酬
	public SSvQuestResultPrize[] drop;
							
										// コンプリーーション報酬
	public SSvQuestResultPrize[] comp;
							
										// ゲームクリア報酬
	public SSvQuestResultPrize[] clear;
								
										// 楽曲ボーナス報酬
	public SSvQuestResultPrize[] bonus;
							
										// 楽曲ランク
	public SSvQuestResultRank rank;
							
 										// プレイヤーボーナスカードデータ
	public int[] pb_cards;

										// プレイヤー名
	public string cname;
							
										// プレイヤータイプ
	public int ctype;
							
										// ゴールドアップ
	public float gold_up;
							
										// 経験値アップ
	public float exp_up;
							
										// 東方fever値
	public int touha_fever_now;
							
										// 東方fever終了日時
	public int touha_fever;
							
										// 東方fever状態
	public float touha_fever_rate;

										// 東方パーク報酬リスト
	public SSvTouhaRewardList[] touha_pt_reward;
	
										//RAIDボスID
	public int raid_unit_id;

										//RAIDボスのレベル
	public int raid_lv;

											//東方固有スキル解放フラグ
	public int touha_ability_up_flg;
										
											//レイド固有スキル解放フラグ
	public int raid_ability_up_flg;
										
										//凛固有スキル解放フラグ
	public int kourin_ability_up_flg;

										//今回獲得したガチャチケット情報
	public SSvCpProductDataOffer[] offer;

										//新規アクトレス獲得フラグ
	public int is_new_p; 

										//今回のクエストで取得できた可能性があるチップ
	public int gg_id; 
										//クエスト固有ユニットを開放するか
	public SSvQuestUnitOpen[] quest_unit;

    /// <summary>
    /// Numbers start at zero, arrays at null and cname at an empty string, so readers must check
    /// arrays for null when the reply lacks a list. rank is the only field given a new object, so
    /// it is non-null even before parsing.
    /// </summary>
    public GameQuestResultResponse()
    {
        exp = 0;
        skill_exp = 0;
        card_exp = 0;
        gold = 0;
        before_gold = 0;
        after_gold = 0;
        before_exp = 0;
        after_exp = 0;
        next_id_list = null;
        card = null;
        drop = null;
        comp = null;
        clear = null;
        bonus = null;
        rank = new SSvQuestResultRank();
        pb_cards = null;
        cname = string.Empty;
        ctype = 0;
        gold_up = 0f;
        exp_up = 0f;
        touha_fever_now = 0;
        touha_fever = 0;
        touha_fever_rate = 0f;
        touha_pt_reward = null;
        raid_unit_id = 0;
        raid_lv = 0;
        touha_ability_up_flg = 0;
        raid_ability_up_flg = 0;
        kourin_ability_up_flg = 0;
        offer = null;
        is_new_p = 0;
        gg_id = 0;
        quest_unit = null;
		__type = "GameQuestResult";
    }

    /// <summary>
    /// MoveNext sits in its own try because C# forbids yield return inside a try that has a catch.
    /// Any exception from the helper is stored with SetException and ends parsing instead of
    /// reaching the caller. Each step yields the helper enumerator itself, so the caller advances
    /// this loop once per helper step.
    /// </summary>
    public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        IEnumerator e = ServerResponseParseHelper.ParseClass_GameQuestResultResponse(dictionary, this);
        while (true)
        {
            try
            {
                if (!e.MoveNext())
                    break;
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }
            yield return e;
        }
    }
}
