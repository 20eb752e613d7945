/*
 * Carries the event ranking reward list. ParseResponse hands the dictionary and this object to
 * ServerResponseParseHelper, advances the returned enumerator one step at a time and yields it
 * back to the caller after each step. An exception from a step is passed to SetException and ends
 * the loop.
 */
using System.Collections.Generic;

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
                // The exception is stored on the response and not rethrown, so it does not
                // propagate out of this coroutine to the code running it.
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
