/*
 * Holds the list of arena ranking rewards and the period end time. The generated helper fills them
 * from the reply dictionary as ParseResponse steps it, and SetException keeps any parse error.
 */
using System.Collections.Generic;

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
        // The default is an empty string rather than null, which matches
        // GameArenaRankingListResponse, where end_tm is also a string.
        this.end_tm = string.Empty;
        this.__type = "GameArenaRankingRewardInfo";
    }

    // REQUEST
    // RESPONCE
    public SSvArenaRewardList[] list = null;

    /// <summary>
    /// This is the string form of the period end, while GameArenaTopResponse holds end_tm as a
    /// long.
    /// </summary>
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
