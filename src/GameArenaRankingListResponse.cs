/*
 * Holds the player's own rank and ranking count, the end of the ranking period, and the list of
 * ranking entries. ParseResponse hands the reply dictionary to the generated helper and steps it.
 * The first exception is kept on the response and ends the steps.
 */
using System.Collections.Generic;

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
        // The default is an empty string, not null, so readers can call string members on end_tm
        // even if the helper never sets it.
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
    /// <summary>
    /// The ranking entries stay null, not an empty array, until the helper assigns them, so check
    /// for null before iterating.
    /// </summary>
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

            // Each step of the helper becomes one step of this enumerator.
            yield return en;
        }
    }
}
