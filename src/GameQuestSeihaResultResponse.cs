/*
 * Holds the server's reply to a seiha quest result: exp and gold with before and after totals, a
 * single next_id plus a list of opened quest IDs, cards, clear prizes, player name and type, bonus
 * rates, raid boss values, ticket offers and quest unit openings. It has no drop list. The
 * constructor zeroes each field and sets the type tag, and ParseResponse fills the fields through
 * ServerResponseParseHelper.
 */
using System.Collections;
using System.Collections.Generic;

public class GameQuestSeihaResultResponse : ServerWebResponse{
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
	public int next_id;
							
 										// 開放クエストIDリストクエストID
	public int[] open_id_list;

										// カード
	public SSvQuestResultCard[] card;
							
										// ゲームクリア報酬
	public SSvQuestResultPrize[] clear;
							
										// プレイヤー名
	public string cname;
							
										// プレイヤータイプ
	public int ctype;
							
										// ゴールドアップ
	public float gold_up;
							
										// 経験値アップ
	public float exp_up;

									//RAIDボスID
	public int raid_unit_id;

									//RAIDボスのレベル
	public int raid_lv;

										//今回獲得したガチャチケット情報
	public SSvCpProductDataOffer[] offer;

										//新規アクトレス獲得フラグ
	public int is_new_p; 

										//今回のクエストで取得できた可能性があるチップ
	public int gg_id; 
																//クエスト固有ユニットを開放するか
	public SSvQuestUnitOpen[] quest_unit;
	/// <summary>
	/// Unlike the quest result, no field gets an object here, so open_id_list and every array stay
	/// null until parsing fills them.
	/// </summary>
	public GameQuestSeihaResultResponse()
    {
        exp = 0;
        skill_exp = 0;
        card_exp = 0;
        gold = 0;
        before_gold = 0;
        after_gold = 0;
        before_exp = 0;
        after_exp = 0;
        next_id = 0;
        open_id_list = null;
        card = null;
        clear = null;
        cname = string.Empty;
        ctype = 0;
        gold_up = 0f;
        exp_up = 0f;
        raid_unit_id = 0;
        raid_lv = 0;
        offer = null;
        is_new_p = 0;
        gg_id = 0;
        quest_unit = null;
		__type = "GameQuestSeihaResult";
    }

    /// <summary>
    /// Follows the same pattern as the quest result: a helper exception is saved with SetException
    /// and stops the loop instead of propagating.
    /// </summary>
    public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        IEnumerator e = ServerResponseParseHelper.ParseClass_GameQuestSeihaResultResponse(dictionary, this);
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
