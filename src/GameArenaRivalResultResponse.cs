/*
 * Holds the medal and fragment counts of an arena rival result and fills them by stepping the
 * helper's parse enumerator; if a step throws, it records the exception and ends.
 */
using System;
using System.Collections.Generic;

public class GameArenaRivalResultResponse : ServerWebResponse
{
    public int medal;
    public int fragment;

    public GameArenaRivalResultResponse()
        : base()
    {
        this.medal = 0;
        this.fragment = 0;
        this.__type = "GameArenaRivalResult";
    }

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaRivalResultResponse(dictionary, this);
        while (true)
        {
            // Only MoveNext sits inside the try, since C# forbids yield return inside a try block
            // that has a catch.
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
