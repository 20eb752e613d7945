/*
 * Holds a GameUserContinue response and delegates its parsing to a helper enumerator. The wrapper
 * records any exception thrown while stepping it through SetException and ends parsing, so the
 * exception does not escape the caller's coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameUserContinueResponse : ServerWebResponse
{
    public int cnt;

    public GameUserContinueResponse() : base()
    {
        cnt = 0;
        this.__type = "GameUserContinue";
    }

    public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        IEnumerator e = ServerResponseParseHelper.ParseClass_GameUserContinueResponse(dictionary, this);
        // C# forbids yield return inside a try that has a catch, so MoveNext is called in the try
        // and the yield comes after it.
        while (true)
        {
            try
            {
                if (!e.MoveNext())
                {
                    break;
                }
            }
            catch (Exception exception)
            {
                base.SetException(exception);
                break;
            }
            yield return e;
        }
        yield break;
    }
}
