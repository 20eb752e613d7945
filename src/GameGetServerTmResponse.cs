/*
 * Receives the server time from the GetServerTm call. The constructor tags the object with the
 * request's type name, and ParseResponse copies fields from the parsed dictionary. ParseResponse
 * advances the iterator from ServerResponseParseHelper one step per yield. If a step throws, it
 * records the exception with SetException and stops, so the exception does not escape the
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

// レスポンス
public class GameGetServerTmResponse : ServerWebResponse
{
	/// <summary>
    /// サーバー時間
    /// </summary>
    public long server_tm = 0L;

    public GameGetServerTmResponse()
	{
        // The type tag matches the request name used in GameGetServerTmRequest.
        this.__type = "GameGetServerTm";
    }

    /// <summary>
    /// レスポンスのパース
    /// </summary>
    /// <param name="dictionary"></param>
    /// <returns></returns>
    public override IEnumerator ParseResponse( Dictionary<string,object> dictionary )
    {
        var iterator = ServerResponseParseHelper.ParseClass_GameGetServerTmResponse( dictionary ,this);
        while(true)
        {
            try
            {
                if( !iterator.MoveNext() )
                {
                    break;
                }
            }
            catch( Exception e )
            {
                this.SetException( e );
                break;
            }
            // Yields the inner iterator itself after each successful step, which lets the caller
            // drive parsing frame by frame.
            yield return iterator;
        }
    }
}
