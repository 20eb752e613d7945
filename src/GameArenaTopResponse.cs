/*
 * Holds the arena top screen reply, filled in place by the helper enumerator that ParseResponse
 * steps through. A parse exception goes to SetException and stops the loop. Every field is given a
 * default twice: once by its field initializer and again in the constructor.
 */
using System.Collections.Generic;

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
        // Field initializers run before this body, so these assignments decide the starting
        // values. Any change to a default has to be made here as well as at the field.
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
        // Both reward arrays start null here rather than empty. A reply that leaves them out keeps
        // them null.
        this.reward = null;
        this.is_rankup = 0;
        this.list_cp = 0;
        // The three time fields are long and start at 0L. A zero value after parsing means the
        // reply did not set them.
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

    /// <summary>
    /// server_tm and end_tm are both long, so they can be compared directly with each other.
    /// </summary>
    public long server_tm = 0L;

    public long end_tm = 0L; //イベント終了時間

    public int is_week = 0;

    public int is_rival = 0;

    public int cost_limit = 0; //コスト上限設定

    public int cost_over = 0; //超過時ブザー発生対象

    public int is_rookie = 0;

    public int rookie_end = 0;

    /// <summary>
    /// rookie_reward uses the same SSvArenaRookieRewardList type as the rookie_reward field of
    /// GameArenaMatchResultResponse.
    /// </summary>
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

            // The helper's enumerator itself is yielded, so the caller receives it as Current on
            // each step.
            yield return en;
        }
    }
}
