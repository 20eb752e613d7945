/*
 * The four counters start at zero and are filled by the revenge-result helper while ParseResponse
 * steps it. A failure is stored with SetException and stops the loop.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Reply to a finished revenge battle: the points before and after, and the medals won with their
/// bonus part.
/// </summary>
public class GameArenaRevengeResultResponse : ServerWebResponse
{
    public int before_pt;
    public int after_pt;
    public int medal;
    public int add_medal;

    /// <summary>
    /// This calls the base constructor explicitly before setting the defaults and the __type name.
    /// </summary>
    public GameArenaRevengeResultResponse()
        : base()
    {
        this.before_pt = 0;
        this.after_pt = 0;
        this.medal = 0;
        this.add_medal = 0;
        this.__type = "GameArenaRevengeResult";
    }

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaRevengeResultResponse(dictionary, this);
        while (true)
        {
            try
            {
                // MoveNext runs inside the try so that a parse error is caught, while the yield
                // below stays outside it as C# requires.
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
