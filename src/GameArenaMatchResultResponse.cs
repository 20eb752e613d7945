using System;
using System.Collections.Generic;

/// <summary>
/// Reply to a finished arena match: points before and after, the medals won with their bonus
/// part, and for a rookie the rookie flag and the rookie rewards.
/// </summary>
public class GameArenaMatchResultResponse : ServerWebResponse
{
    public int is_rookie;
    public int before_pt;
    public int after_pt;
    public int medal;
    public int add_medal;
    public SSvArenaRookieRewardList[] rookie_reward;

    public GameArenaMatchResultResponse()
        : base()
    {
        this.is_rookie = 0;
        this.before_pt = 0;
        this.after_pt = 0;
        this.medal = 0;
        this.add_medal = 0;
        this.rookie_reward = null;
        this.__type = "GameArenaMatchResult";
    }

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaMatchResultResponse(dictionary, this);
        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (Exception ex)
            {
                this.SetException(ex);
                break;
            }
            yield return en;
        }
    }
}
