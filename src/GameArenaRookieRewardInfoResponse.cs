/*
 * Holds the rookie tournament state: the win count, the list of rookie rewards and the tournament
 * end time. ParseResponse lets the generated helper fill these from the dictionary step by step,
 * and stores any exception with SetException.
 */
using System.Collections.Generic;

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
        // The win count starts at 0, so a reply without it reads the same as a player with zero
        // wins.
        this.win_num = 0;
        this.list = null;
        this.rookie_end_tm = 0L;
        this.__type = "GameArenaRookieRewardInfo";
    }

    // REQUEST
    // RESPONCE
    public int win_num = 0;

    /// <summary>
    /// This uses the same SSvArenaRookieRewardList type as the rookie_reward fields in
    /// GameArenaTopResponse and GameArenaMatchResultResponse.
    /// </summary>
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
                // The error is stored on the response instead of being thrown, and the loop ends.
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
