using System.Collections.Generic;

/// <summary>
/// One entry of the present history. The type field decides which of the later fields apply. rarity
/// and equip apply only when type is 2, and name is filled only when the target is not duplicated.
/// </summary>
public class SSvPresentHistoryList
{
    // RESPONCE
    public long uid = 0L;     // プレゼント管理番号
    public string text = null;  // プレゼント説明文
    public int type = 0;           // アイテムカテゴリタイプ
    public int pid = 0;            // プレゼントID
    public int num = 0;            // 個数
    public long time = 0L;    // プレゼント日時
    /// <summary>
    /// Filled only when the target is not duplicated, so it can be null for other entries.
    /// </summary>
    public string name = null;  // 対象が重複してないとき名前を入れる
    /// <summary>
    /// Meaningful only when type == 2. For other types it stays at 0.
    /// </summary>
    public int rarity = 0;         // レアリティ（type == 2用）
    public int equip = 0;          // 対象の装備可能職業（type == 2用）
    /// <summary>
    /// Read with the same meaning as is_sell in ssv_unit_status.
    /// </summary>
    public int is_sell = 0;        // is_sell は ssv_unit_status の is_sell を見る
}
/// <summary>
/// Arena parts data. sub holds the sub-part list and stays null when the reply carries none.
/// </summary>
public class SSvPresentArenaParts
{
    // RESPONCE
    public int id = 0;		// id
    public string name = null;	// name
    public int equip = 0;		// equip
    public int rarity = 0;		// rarity
    public int attr = 0;		// attr
    public int a_num = 0;		// a_num
    public int a_type = 0;		// a_type
    public float a_val = 0F;		// a_val
    public int m_type = 0;		// m_type
    public float m_val = 0F;		// m_val
    public SSvSubParts[] sub = null;
}

/// <summary>
/// One quest row. status is a combined status value, so read it as a whole rather than as a single
/// code.
/// </summary>
public class SSvQuestList
{
    // RESPONCE
    public int qid = 0;  // クエストID
    public int type = 0;    // クエストタイプ
    public int rank = 0;    // 公開ランク
    public int status = 0;  // ステータス和集合
    public int t1 = 0;
    public int t2 = 0;
    public int t3 = 0;
    public int t4 = 0;
    /// <summary>
    /// Used for the result display at the end of a WAVE.
    /// </summary>
    public int r_cnt = 0;       // リザルト表示判（WAVE終了演出用）
    public int skip = 0; // スキップ可能数
    /// <summary>
    /// Stamina cost as sent, without the 4P adjustment. Any such adjustment has to be applied by
    /// whoever uses it.
    /// </summary>
    public int sp = 0;   // クエストスタミナ消費量（4P補正無し）
}

/// <summary>
/// Conquest (seiha) quest row, holding only the id and the combined status.
/// </summary>
public class SSvQuestSeihaList
{
    // RESPONCE
    public int qid = 0;    // クエストID
    public int status = 0; // ステータス和集合
}
public class SSvEnemyRank
{
    // RESPONCE
    public int topic1 = 0;
    public int topic2 = 0;
    public int topic3 = 0;
}
public class SSvCampaignApList
{
    // RESPONCE
    public int qid = 0;
    public int ap = 0;
}
/// <summary>
/// Raid state. The start and end of the boss appearance are longs, kept apart from the int
/// counters.
/// </summary>
public class SSvRaidInfo
{
    // REQUEST
    public long raid_st = 0L; // レイドボス出現開始時間
    public long raid_en = 0L; // レイドボス出現終了時間
    public long raid_pt = 0L;                 // レイドポイント
    public long raid_pt_next = 0L;            // 次の討伐数報酬までのpt
    public int raid_defeate_cnt = 0;         // 累計撃破（サポート含む）数
    public int raid_defeate_next = 0;        // 次の討伐数報酬までの残り数
    public int raid_rank = 0;                // ランキング順位
    public int raid_g_cnt = 0;               // ボス出現回数
    public int raid_reward_type = 0;         // 報酬内容type
    /// <summary>
    /// Holds the target chara.filename.
    /// </summary>
    public int raid_reward_id = 0;           // 対象したchara.filename
    /// <summary>
    /// Used for the chara and pc_equip reward types only. For other types the count has no target.
    /// </summary>
    public int raid_reward_num = 0;          // charaとpc_equipで使う、対象(filename・biid)の所持数
    public int raid_chip_cnt = 0;            // 討伐報酬でもらうチップの数
    public byte raid_chip_open = 0;
    public SSvRaidAttackInfo[] atk_info = null;  // 戦闘情報
	public string raid_name = null; // レイドボスボスキャラ名
	public int raid_equip = 0; // レイドボスボス武器タイプ
	public int raid_rarity = 0; // レイドボスボスレア

}
/// <summary>
/// One raid attack entry. time is a correction time in seconds, and atk and hp are floats, unlike
/// the int HP in SSvBossParam.
/// </summary>
public class SSvRaidAttackInfo
{
    // REQUEST
    public int type = 0;     // コマンドタイプ
    public int bp = 0;       // 使用bp
    public int time = 0;     // 補正時間(s)
    public float atk = 0F;       // 与えたダメージ量
    public float hp = 0F;        // 残りHP
}
public class SSvAttacker
{
    // REQUEST
    public int uid = 0;       // ユーザID
    public int damage = 0;    // 与えたダメージ量
    public string name = null;    // アタックリスト用名前
}
/// <summary>
/// hp is the HP consumed so far, not the HP remaining. The remaining amount is hp_max minus hp.
/// </summary>
public class SSvBossParam
{
    // REQUEST
    public int lv = 0;        // ボスのlv
    public int hp = 0;        // 消費中hp。
    public int hp_max = 0;    // 最大hp。
    public int boss_eneid = 0;    // ボスのid
}
/// <summary>
/// Party that cleared a conquest. seiha_unit stays null until it is filled.
/// </summary>
public class SSvSeihaClearTeam
{
    // REQUEST
    public string name = null;        // パーティ編成名
    public int rank = 0; // テンプレパーティランク
    public int c_id = 0; //キャプテンユニットID
    public int c_lv = 0; //キャプテンLV
    public long time = 0L;//パーティタイム

    public SSvSeihaUnit[] seiha_unit = null; //ユニットリスト
}

public class SSvSeihaUnit
{
    // REQUEST
    public byte posi = 0;     // 隊列番号
    public int bid = 0;       // biid
    public int lv = 0;        // ユニットレベル
    public byte limit = 0;    // リミットブレイク
    /// <summary>
    /// 0 when no PC is equipped.
    /// </summary>
    public int p_chip_bid = 0;// 装備PCのbiid、無ければ0
    public byte bonus = 0;    // バトルボーナス
	/// <summary>
	/// 1 when equipped, 0 when not. This applies to the character in formation slot 1.
	/// </summary>
	public int skl_omega = 0;// 隊列１キャラの場合：１（装備した場合）の場合装備していない場合０
	public int skl_xomega = 0;//隊列１キャラの場合：１（装備した場合）の場合装備していない場合０
	public int pc_personalize_id = 0;// パーソナライズ属性ID
}
/// <summary>
/// cost is the cost actually charged, which can differ from any listed base cost.
/// </summary>
public class SSvQuestArenaSeihaList
{
    // RESPONCE
    public int qid = 0;    // クエストID
    public int status = 0; // ステータス和集合
    public int cost = 0;//実際にかかるコスト値
}
/// <summary>
/// Unit entry for the arena conquest request. posi and limit are bytes, so their values stay within
/// 0 to 255.
/// </summary>
public class SSvArenaSeihaClearUnit
{
    // Game.ArenaSeihaRequest
    public int bid = 0; // unit:biid
    public int lv = 0; // unit:lv
    public byte posi = 0;//unit:隊列位置
    public byte limit = 0;//unit:リミットブレイク
    public int p_chip_bid = 0; // pc:bi_id
    public int p_chip_rank = 0; // pc:rank
    public byte bonus = 0;	//バトルボーナス
	public int skl_omega = 0;// 隊列１キャラの場合：１（装備した場合）の場合装備していない場合０
	public int skl_xomega = 0;//隊列１キャラの場合：１（装備した場合）の場合装備していない場合０
	public int pc_personalize_id = 0;// パーソナライズ属性ID
}
/// <summary>
/// Party for the arena conquest request. unit_list stays null until it is filled.
/// </summary>
public class SSvArenaSeihaClearTeam
{
    // Game.ArenaSeihaRequest
    public string name = null; // 編成名
    public int rank = 0; // 編成ランク
    public int c_id = 0; //キャプテンユニットBiID
    public int c_lv = 0; //キャプテンLV
    public long time = 0L; //パーティ編成時間
    public SSvArenaSeihaClearUnit[] unit_list = null; //ユニットリスト
}
public class SSvQuestUnitAlbum
{
    // RESPONCE
    public int uid = 0;   // ユニットID
    public int cnt = 0;   // ユニット討伐数
}
/// <summary>
/// is_new_u and is_new_ps are 0 when nothing is new. A value of 1 or more is itself the new support
/// ID or captain ID, not just a flag.
/// </summary>
public class SSvQuestUnitResultPrize
{
    // RESPONCE
    public int type = 0;        // アイテムカテゴリタイプ
    public int id = 0;          // id
    public int num = 0;       // 個数
    public int is_new_u = 0;    // 1以上は初討伐のサポートID
    public int is_new_ps = 0;   // 1以上は初取得のキャプテンID
}
/// <summary>
/// did marks whether the unit was defeated and also carries the id.
/// </summary>
public class SSvQuestUnitOpen
{
    // RESPONCE
    public int uid = 0;   // ユニットID
    public int did = 0;   // 討伐の判断とId
}
/// <summary>
/// One shop item. price is in yen, and start and end are strings, not numeric times.
/// </summary>
public class SSvShopList
{
    // RESPONCE
    public string name = null; // ショップ名称
    public string msg = null;  // ショップ説明文
    /// <summary>
    /// 1 is new, 2 is hot, 3 is the third label kind, and 0 means no label.
    /// </summary>
    public int label = 0; //　ラベル画像種類  1:new 2:hot 3:収束、無しは０
    public int id = 0; //　購入申請ID　商材ID
    public int type = 0; // 商材分類コード　商材分類内容による
    public int val = 0; //　価値 カードパックの場合は特定種カードレアリティなど
    public int num = 0; //　価値数
    public int priority = 0; //　優先度
	public int price = 0; //　購入金額（円）
    public int bought = 0; //　購入済み数
    public int limit = 0; //　購入可能限度数
    public string start = null; //　掲載開始時間
    public string end = null; //　掲載終了時間
    public string img = null; //　切り抜き出力用素材ID
    /// <summary>
    /// Only 1 means the item can be bought. Any value of 0 or below means it cannot.
    /// </summary>
    public byte is_buy = 0; //　1：購入可能　0以下：購入不能
}
/// <summary>
/// Player status. Each of AP, BP, EP and MP comes as a current value, a max, and an auto-recovery
/// value with its own max.
/// </summary>
public class SSvUserStatus
{
    // RESPONCE
    public string name = null; // お名前
    public int rank = 0; // 英雄ランクN
    public int exp = 0; // 経験値N
    public int exp_next = 0; // 次ランクまでの必要経験値
    public int st = 0; // AP N
    public int st_max = 0; // AP_max
    public int st_time = 0; // 自動回復AP
    public int st_time_max = 0; // 自動回復AP_max
    public int bp = 0; // BP N
    public int bp_max = 0; //BP_max
    public int bp_time = 0; // 自動回復BP
    public int bp_time_max = 0; // 自動回復
    public int ep = 0; // EP N
    public int ep_max = 0; //EP_max
    public int ep_time = 0; // 自動回復EP
    public int ep_time_max = 0; // 自動回復EP_max
    public int mp = 0; // MP N
    public int mp_max = 0; // MP_max
    public int mp_time = 0; // 自動回復MP
    public int mp_time_max = 0; // 自動回復MP_max
    public int cost_max = 0;	// コスト上限
    /// <summary>
    /// Paid and free CP are kept apart, so the total is cp_buy + cp_free.
    /// </summary>
    public int cp_buy = 0; // 有料CP
    public int cp_free = 0; // 無料CP
    public int c_frag = 0; // カケラ数
    /// <summary>
    /// card and card_max are the count held and the holding limit. parts and vparts pair with their
    /// _max fields the same way.
    /// </summary>
    public int card = 0;// 保有カード数及び保有リミット数
    public int card_max = 0;
    public int parts = 0;// 保有PC数及び保有リミット数
    public int parts_max = 0;
    public int vparts = 0;// 保有VPC数及び保有リミット数
    public int vparts_max = 0;// 保有VPC数及び保有リミット数
	public SSvInventory[] i_list = null;
}
/// <summary>
/// The same stamina fields as SSvUserStatus without the rest, for replies that only update stamina.
/// </summary>
public class SSvUserStamina
{
    // RESPONCE
    public int st = 0;
    public int st_max = 0;
    public int st_time = 0;
    public int st_time_max = 0;
    public int bp = 0;
    public int bp_max = 0;
    public int bp_time = 0;
    public int bp_time_max = 0;
    public int ep = 0;
    public int ep_max = 0;
    public int ep_time = 0;
    public int ep_time_max = 0;
    public int mp = 0;
    public int mp_max = 0;
    public int mp_time = 0;
    public int mp_time_max = 0;
}
/// <summary>
/// Counts of unreceived presents, unseen gacha entries and unseen friend requests.
/// </summary>
public class SSvUserNewStock
{
    // RESPONCE
    public int present = 0; // 未受け取りプレゼントBOX数
    public int gacha = 0; // 未閲覧プレゼントガチャ数
    public int friend = 0; // 未閲覧フレンド申請数
}
/*
 * 
 * GameArenaCardListResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_card_list.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_card_list.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaCardListResponse : ServerWebResponse
{
    /// <summary>
    /// The constructor assigns the same values as the field initializers. It sets __type last, to
    /// the name of this response kind without the "Response" suffix. The other response classes
    /// follow the same pattern.
    /// </summary>
    public GameArenaCardListResponse()
    {
        this.unit = null;
        // cap is the only member created up front, so it is never null before parsing. unit and
        // sup stay null until the helper fills them in.
        this.cap = new SSvCaptain();
        this.sup = null;
        this.__type = "GameArenaCardList";
    }

    // REQUEST
    // RESPONCE
    public SSvUnit[] unit;
    public SSvCaptain cap;
    public SSvSupport[] sup;

    /// <summary>
    /// The parse is driven step by step: each call to MoveNext on the helper's enumerator fills in
    /// some more fields of this object. The MoveNext call sits inside try, but the yield sits
    /// outside it, because C# does not allow yield return inside a try block that has a catch
    /// clause. The same shape repeats in every response class below.
    /// </summary>
    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaCardListResponse(dictionary, this);

        while (true)
        {
            try
            {
                // A false result means the helper has finished. The loop then ends without
                // yielding again, so whoever drives this enumerator sees completion on the same
                // step.
                if (!en.MoveNext())
                {
                    break;
                }
            }catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            // Each step hands back the helper's own enumerator, not a value it produced. A driver
            // that advances this object one step at a time therefore spreads the parse over
            // several steps.
            yield return en;
        }
    }
}
/*
 * 
 * GameArenaDetailLogResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_detaillog.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_detaillog.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaDetailLogResponse : ServerWebResponse
{
    public GameArenaDetailLogResponse()
    {
        this.log_id = 0L;
        this.type = 0;
        this.rslt = 0;
        this.user_info_list = null;
        this.party_own = null;
        this.party_tgt = null;
        this.info_state = 0;
        this.own_info_list = null;
        this.tgt_info_list = null;
        this.__type = "GameArenaDetailLog";
    }

    // REQUEST
    // RESPONCE
    public long log_id = 0L;    // 再生ログID
    public int type = 0; // 戦闘タイプ
    public int rslt = 0; // 戦闘結果
    public SSvArenaDetailLogInfo[] user_info_list = null;   // 対戦者ユーザーリスト
    public SSvArenaParty[] party_own = null;    // 自パーティ
    public SSvArenaParty[] party_tgt = null;    // 対戦相手
    /// <summary>
    /// Tells which of own_info_list and tgt_info_list are meaningful.
    /// </summary>
    public int info_state = 0;  // 戦績説明状態
    public SSvArenaDefeatInfo[] own_info_list = null;   // 戦績説明（ユーザー間対戦、自分）
    public SSvArenaDefeatInfo[] tgt_info_list = null;   // 戦績説明（ユーザー間対戦、相手）

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaDetailLogResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameArenaLogResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_log.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_log.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaLogResponse : ServerWebResponse
{
    public GameArenaLogResponse()
    {
        this.list = null;
        this.__type = "GameArenaLog";
    }

    // REQUEST
    // RESPONCE
    public SSvArenaLogList[] list = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaLogResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameArenaMatchListResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_matchlist.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_matchlist.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaMatchListResponse : ServerWebResponse
{
    public GameArenaMatchListResponse()
    {
        this.list = null;
        this.__type = "GameArenaMatchList";
    }

    // REQUEST
    // RESPONCE
    public SSvArenaMatchList[] list = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaMatchListResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameArenaMatchListRivalResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_matchlist_rival.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_matchlist_rival.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaMatchListRivalResponse : ServerWebResponse
{
    public GameArenaMatchListRivalResponse()
    {
        this.list = null;
        this.__type = "GameArenaMatchListRival";
    }

    // REQUEST
    // RESPONCE
    public SSvArenaRivalList[] list = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaMatchListRivalResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameArenaMatchPlayResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_matchplay.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_matchplay.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaMatchPlayResponse : ServerWebResponse
{
    public GameArenaMatchPlayResponse()
    {
        this.log_id = 0L;
        this.party_own = null;
        this.party_tgt = null;
        this.__type = "GameArenaMatchPlay";
    }

    // REQUEST
    // RESPONCE
    public long log_id = 0L;

    public SSvArenaParty[] party_own = null;

    public SSvArenaParty[] party_tgt = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaMatchPlayResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameArenaMedalResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_medal.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_medal.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaMedalResponse : ServerWebResponse
{
    public GameArenaMedalResponse()
    {
        this.now = 0L;
        this.list = null;
        this.medal_num = 0;
        this.__type = "GameArenaMedal";
    }

    // REQUEST
    // RESPONCE
    public long now = 0L; public SSvArenaMedalList[] list = null; public int medal_num = 0;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaMedalResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameArenaMedalChangeExecResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_medal_change_exec.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_medal_change_exec.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaMedalChangeExecResponse : ServerWebResponse
{
    public GameArenaMedalChangeExecResponse()
    {
        // get_cards and pb_cards are separate lists. They stay null if the reply lacks either one.
        this.get_cards = null;
        this.pb_cards = null;
        this.gg_id = 0;
        this.__type = "GameArenaMedalChangeExec";
    }

    // REQUEST
    // RESPONCE
    public SSvGetCard[] get_cards = null;

    public SSvPresentCard[] pb_cards = null;

    public int gg_id = 0;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaMedalChangeExecResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameArenaPartyListResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_party_list.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_party_list.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaPartyListResponse : ServerWebResponse
{
    public GameArenaPartyListResponse()
    {
        this.party_own = null;
        this.party_tgt = null;
        this.cost_limit = 0;
        this.__type = "GameArenaPartyList";
    }

    // REQUEST
    // RESPONCE
    public SSvArenaParty[] party_own = null;

    public SSvArenaParty[] party_tgt = null;

    /// <summary>
    /// Cost limit for the arena party.
    /// </summary>
    public int cost_limit = 0; //コスト上限設定

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaPartyListResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameArenaPartyListArenaSeihaResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_party_list_arena_seiha.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_party_list_arena_seiha.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaPartyListArenaSeihaResponse : ServerWebResponse
{
    public GameArenaPartyListArenaSeihaResponse()
    {
        this.party_own = null;
        this.enemy_wave = null;
        this.__type = "GameArenaPartyListArenaSeiha";
    }

    // REQUEST
    // RESPONCE
    public SSvArenaParty[] party_own = null;

    public SSvArenaSeihaEnemyTeam[] enemy_wave = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaPartyListArenaSeihaResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameArenaPartyListRivalResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_party_list_rival.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_party_list_rival.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaPartyListRivalResponse : ServerWebResponse
{
    public GameArenaPartyListRivalResponse()
    {
        this.party_own = null;
        this.party_rival = null;
        this.__type = "GameArenaPartyListRival";
    }

    // REQUEST
    // RESPONCE
    public SSvArenaParty[] party_own = null;

    public SSvArenaRivalParty[] party_rival = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaPartyListRivalResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameArenaPartySetResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_party_set.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_party_set.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaPartySetResponse : ServerWebResponse
{
    public GameArenaPartySetResponse()
    {
        this.__type = "GameArenaPartySet";
    }

    // REQUEST
    // RESPONCE
    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaPartySetResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameArenaPlayResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_play.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_play.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaPlayResponse : ServerWebResponse
{
    public GameArenaPlayResponse()
    {
        this.party_own = null;
        this.party_tgt = null;
        this.__type = "GameArenaPlay";
    }

    // REQUEST
    // RESPONCE
    public SSvUnitParty[] party_own = null;

    public SSvUnitParty[] party_tgt = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaPlayResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameArenaRankingListResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_ranking_list.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_ranking_list.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaRankingListResponse : ServerWebResponse
{
    public GameArenaRankingListResponse()
    {
        this.rank = 0;
        this.ranking_cnt = 0;
        this.end_tm = string.Empty;
        this.list = null;
        this.__type = "GameArenaRankingList";
    }

    // REQUEST
    // RESPONCE
    public int rank = 0; // 自分の順位
    public int ranking_cnt = 0; // 自分のランキングカウント
    /// <summary>
    /// A string here, while GameArenaTopResponse keeps end_tm as a long.
    /// </summary>
    public string end_tm = string.Empty; // 期間終了時間
    public SSvArenaRankingList[] list = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaRankingListResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameArenaRankingRewardInfoResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_ranking_reward_info.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_ranking_reward_info.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaRankingRewardInfoResponse : ServerWebResponse
{
    public GameArenaRankingRewardInfoResponse()
    {
        this.list = null;
        this.end_tm = string.Empty;
        this.__type = "GameArenaRankingRewardInfo";
    }

    // REQUEST
    // RESPONCE
    public SSvArenaRewardList[] list = null;

    public string end_tm = string.Empty; // 期間終了時間

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaRankingRewardInfoResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameArenaRevengePlayResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_revengeplay.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_revengeplay.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaRevengePlayResponse : ServerWebResponse
{
    public GameArenaRevengePlayResponse()
    {
        this.log_id = 0L;
        this.party_own = null;
        this.party_tgt = null;
        this.__type = "GameArenaRevengePlay";
    }

    // REQUEST
    // RESPONCE
    public long log_id = 0L;

    public SSvArenaParty[] party_own = null;

    public SSvArenaParty[] party_tgt = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaRevengePlayResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameArenaRivalPlayResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_rivalplay.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_rivalplay.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaRivalPlayResponse : ServerWebResponse
{
    public GameArenaRivalPlayResponse()
    {
        this.party_own = null;
        this.party_rival = null;
        this.drama = null;
        this.__type = "GameArenaRivalPlay";
    }

    // REQUEST
    // RESPONCE
    public SSvArenaParty[] party_own = null;

    public SSvArenaRivalParty[] party_rival = null;

    public SSvArenaDramaBaseData[] drama = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaRivalPlayResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameArenaRookieRewardInfoResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_rookie_reward_info.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_rookie_reward_info.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaRookieRewardInfoResponse : ServerWebResponse
{
    public GameArenaRookieRewardInfoResponse()
    {
        this.win_num = 0;
        this.list = null;
        this.rookie_end_tm = 0L;
        this.__type = "GameArenaRookieRewardInfo";
    }

    // REQUEST
    // RESPONCE
    public int win_num = 0;

    public SSvArenaRookieRewardList[] list = null;

    /// <summary>
    /// A long time value, unlike the string end_tm of the ranking replies.
    /// </summary>
    public long rookie_end_tm = 0L; // 新人大会終了

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaRookieRewardInfoResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameArenaTopResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_top.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_top.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaTopResponse : ServerWebResponse
{
    public GameArenaTopResponse()
    {
        this.log = 0;
        this.ep = 0;
        this.ep_max = 0;
        this.ep_time = 0;
        this.ep_time_max = 0;
        this.rank = 0; //現ランク
        this.ranking = 0; //現ランキング
        this.win_pt = 0; //現ランクのランキングポイント
        this.wins = 0; //現ランクの勝利数
        this.wins_max = 0; //次回※結果発表時に獲得するランク
        this.bonus = 0;
        this.mc_fg = 0;
        this.medal = 0;
        this.next_rank = 0; //次回ランク
        this.next_ranking = 0; //次回ランキング
        this.next_win_pt = 0; //次回ランキングポイント
        this.is_last_reward = 0;
        this.last_rank = 0; //前回ランク
        this.last_ranking = 0; //前回ランキング
        this.last_win_pt = 0; //前回ランキングポイント
        this.best_rank = 0; //歴代ランク
        this.best_ranking = 0; //歴代ランキング
        this.best_win_pt = 0; //歴代ランキングポイント
        this.reward = null;
        this.is_rankup = 0;
        this.list_cp = 0;
        this.server_tm = 0L;
        this.end_tm = 0L; //イベント終了時間
        this.is_week = 0;
        this.is_rival = 0;
        this.cost_limit = 0; //コスト上限設定
        this.cost_over = 0;	//超過時ブザー発生対象
        this.is_rookie = 0;
        this.rookie_end = 0;
        this.rookie_reward = null;
        this.rookie_end_win = 0;
        this.rookie_end_tm = 0L; //新人大会終了時間
        this.__type = "GameArenaTop";
    }

    // REQUEST
    // RESPONCE
    public int log = 0;

    public int ep = 0;

    public int ep_max = 0;

    public int ep_time = 0;

    public int ep_time_max = 0;

    public int rank = 0; //現ランク
    public int ranking = 0; //現ランキング

    public int win_pt = 0; //現ランクのランキングポイント

    public int wins = 0; //現ランクの勝利数

    /// <summary>
    /// Despite the name, the comment says this is the rank gained at the next result announcement.
    /// </summary>
    public int wins_max = 0; //次回※結果発表時に獲得するランク

    public int bonus = 0;

    public int mc_fg = 0;

    public int medal = 0;

    public int next_rank = 0; //次回ランク
    public int next_ranking = 0; //次回ランキング

    public int next_win_pt = 0; //次回ランキングポイント

    public int is_last_reward = 0;

    public int last_rank = 0; //前回ランク
    public int last_ranking = 0; //前回ランキング

    public int last_win_pt = 0; //前回ランキングポイント

    public int best_rank = 0; //歴代ランク
    public int best_ranking = 0; //歴代ランキング

    public int best_win_pt = 0; //歴代ランキングポイント

    public SSvArenaRewardList[] reward = null;

    public int is_rankup = 0;

    public int list_cp = 0;

    public long server_tm = 0L;

    /// <summary>
    /// A long time value. server_tm is sent in the same reply, so compare the two rather than using
    /// device time.
    /// </summary>
    public long end_tm = 0L; //イベント終了時間

    public int is_week = 0;

    public int is_rival = 0;

    public int cost_limit = 0; //コスト上限設定

    /// <summary>
    /// Marks the target of the buzzer raised when the cost is exceeded.
    /// </summary>
    public int cost_over = 0; //超過時ブザー発生対象

    public int is_rookie = 0;

    public int rookie_end = 0;

    public SSvArenaRookieRewardList[] rookie_reward = null;

    public int rookie_end_win = 0;

    public long rookie_end_tm = 0L; //新人大会終了時間

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaTopResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * AtomAtomInviteResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Atom_atom_invite.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Atom_atom_invite.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class AtomAtomInviteResponse : ServerWebResponse
{
    public AtomAtomInviteResponse()
    {
        // Both strings start empty rather than null, so they can be used before parsing without a
        // null check.
        this.invite_url = string.Empty;
        this.invite_code = string.Empty;
        this.__type = "AtomAtomInvite";
    }

    // REQUEST
    // RESPONCE
    public string invite_url = string.Empty; // 紹介URL
    public string invite_code = string.Empty; // フレンドコード

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_AtomAtomInviteResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}

/*
 * 
 * GameCampaignGetListResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_campaign_get_list.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_campaign_get_list.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameCampaignGetListResponse : ServerWebResponse
{
    public GameCampaignGetListResponse()
    {
        this.c_list = null;
        this.__type = "GameCampaignGetList";
    }

    // REQUEST
    // RESPONCE
    public SSvCampaignGroupList[] c_list = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameCampaignGetListResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * ChatChatResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Chat_chat.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Chat_chat.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class ChatChatResponse : ServerWebResponse
{
    public ChatChatResponse()
    {
        this.chat = null;
        this.interval = 0;
        this.__type = "ChatChat";
    }

    // REQUEST
    // RESPONCE
    public SSvChatList[] chat = null; // チャット内容
    /// <summary>
    /// The interval between chat fetches, as sent by the server.
    /// </summary>
    public int interval = 0; // チャット取得間隔

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_ChatChatResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * ChatChatEntryResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Chat_chat_entry.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Chat_chat_entry.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class ChatChatEntryResponse : ServerWebResponse
{
    public ChatChatEntryResponse()
    {
        // Starts empty rather than null.
        this.key = string.Empty;
        this.__type = "ChatChatEntry";
    }

    // REQUEST
    // RESPONCE
    public string key = string.Empty;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_ChatChatEntryResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * ChatChatGroupRoomJoinResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Chat_chat_group_room_join.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Chat_chat_group_room_join.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class ChatChatGroupRoomJoinResponse : ServerWebResponse
{
    public ChatChatGroupRoomJoinResponse()
    {
        this.room_name = string.Empty;
        this.__type = "ChatChatGroupRoomJoin";
    }

    // REQUEST
    // RESPONCE
    public string room_name = string.Empty;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_ChatChatGroupRoomJoinResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * ChatChatGroupRoomListResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Chat_chat_group_room_list.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Chat_chat_group_room_list.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class ChatChatGroupRoomListResponse : ServerWebResponse
{
    public ChatChatGroupRoomListResponse()
    {
        this.list = null;
        this.__type = "ChatChatGroupRoomList";
    }

    // REQUEST
    // RESPONCE
    public SSvChatRoomList[] list = null; // ルーム情報

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_ChatChatGroupRoomListResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * ChatChatStartResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Chat_chat_start.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Chat_chat_start.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class ChatChatStartResponse : ServerWebResponse
{
    public ChatChatStartResponse()
    {
        // The session id. black_list stays null when the reply has none.
        this.sid = 0; // セッションID
        this.black_list = null;
        this.__type = "ChatChatStart";
    }

    // REQUEST
    // RESPONCE
    public int sid = 0; // セッションID
    public SSvChatBlackList[] black_list = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_ChatChatStartResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * ChatChatUnfairReportResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Chat_chat_unfair_report.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Chat_chat_unfair_report.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class ChatChatUnfairReportResponse : ServerWebResponse
{
    public ChatChatUnfairReportResponse()
    {
        this.__type = "ChatChatUnfairReport";
    }

    // REQUEST
    // RESPONCE
    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_ChatChatUnfairReportResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameGetBaseDataQuestCharaResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_get_base_data_quest_chara.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_get_base_data_quest_chara.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameGetBaseDataQuestCharaResponse : ServerWebResponse
{
    public GameGetBaseDataQuestCharaResponse()
    {
        this.chara_quest = null;
        this.__type = "GameGetBaseDataQuestChara";
    }

    // REQUEST
    // RESPONCE
    public SSvCharaQuestBaseData[] chara_quest = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetBaseDataQuestCharaResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameGetBaseDataQuestVsResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_get_base_data_quest_vs.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_get_base_data_quest_vs.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameGetBaseDataQuestVsResponse : ServerWebResponse
{
    public GameGetBaseDataQuestVsResponse()
    {
        this.quest_vs = null;
        this.__type = "GameGetBaseDataQuestVs";
    }

    // REQUEST
    // RESPONCE
    public SSvQuestBaseData[] quest_vs = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetBaseDataQuestVsResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameGetBaseDataQuestVsDropResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_get_base_data_quest_vs_drop.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_get_base_data_quest_vs_drop.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameGetBaseDataQuestVsDropResponse : ServerWebResponse
{
    public GameGetBaseDataQuestVsDropResponse()
    {
        this.quest_vs_drop = null;
        this.__type = "GameGetBaseDataQuestVsDrop";
    }

    // REQUEST
    // RESPONCE
    public SSvQuestDropBaseData2[] quest_vs_drop = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetBaseDataQuestVsDropResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameEmblemDetailResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_emblem_detail.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_emblem_detail.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameEmblemDetailResponse : ServerWebResponse
{
    /// <summary>
    /// The string fields start empty. category, rare, cl_num and cl_flg start at 0, which cannot be
    /// told apart from a sent 0.
    /// </summary>
    public GameEmblemDetailResponse()
    {
        this.e_name = string.Empty;
        this.detail = string.Empty;
        this.category = 0; //実績区分ID
        this.rare = 0; //レア度
        this.cl_num = 0; //クリア枚数
        this.cl_flg = 0; //取得状況判定
        this.img = string.Empty;
        this.__type = "GameEmblemDetail";
    }

    // REQUEST
    // RESPONCE
    public string e_name = string.Empty; // 実績名
    public string detail = string.Empty; // 説明
    public int category = 0; // 実績区分ID
    public int rare = 0; // レア度
    /// <summary>
    /// The number of clears.
    /// </summary>
    public int cl_num = 0; // クリア枚数
    /// <summary>
    /// Acquisition state.
    /// </summary>
    public int cl_flg = 0; // 取得状況判定
    public string img = string.Empty;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameEmblemDetailResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameEmblemListResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_emblem_list.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_emblem_list.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameEmblemListResponse : ServerWebResponse
{
    public GameEmblemListResponse()
    {
        this.eq_id = 0;
        this.e_list = null;
        this.__type = "GameEmblemList";
    }

    // REQUEST
    // RESPONCE
    public int eq_id = 0;

    public SSvEmblemList[] e_list = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameEmblemListResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameEmblemSetResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_emblem_set.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_emblem_set.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameEmblemSetResponse : ServerWebResponse
{
    /// <summary>
    /// This reply carries no fields. Parsing only records an error, if there is one.
    /// </summary>
    public GameEmblemSetResponse()
    {
        this.__type = "GameEmblemSet";
    }

    // REQUEST
    // RESPONCE
    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameEmblemSetResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
/*
 * 
 * GameEventRankingRewardInfoResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_event_ranking_reward_info.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_event_ranking_reward_info.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameEventRankingRewardInfoResponse : ServerWebResponse
{
    public GameEventRankingRewardInfoResponse()
    {
        this.reward_list = null;
        this.__type = "GameEventRankingRewardInfo";
    }

    // REQUEST
    // RESPONCE
    public SSvEventRankingReward[] reward_list = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameEventRankingRewardInfoResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
