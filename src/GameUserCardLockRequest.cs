/*
 * Defines the card lock API call: a response type that parses the server reply into uniq_id and
 * is_lock, and a request type that posts the card's uniq_id to the game/UserCardLock.do endpoint.
 * The request's constructor registers its own request and response factories, so the network layer
 * can build the web request and an empty response object to parse into. Create is the only way to
 * obtain an instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// カードロックAPIリクエスト
public class GameUserCardLockResponse : ServerWebResponse
{
	public long uniq_id;
	public int is_lock;

	public GameUserCardLockResponse ()
	{
		uniq_id	= 0;
		is_lock	= 0;

       // Tags the response with the API name, matching the name passed to ServerWebRequest below.
       __type = "GameUserCardLock";
	}

	/// <summary>
	/// Response parser.
	/// </summary>
	public override System.Collections.IEnumerator ParseResponse ( System.Collections.Generic.Dictionary<string,object> dictionary )
	{
		// Steps through the generated parse helper one MoveNext at a time. An exception from the
		// helper is recorded with SetException and ends parsing rather than escaping, and each
		// step yields the inner enumerator to the caller.
		System.Collections.IEnumerator enmr = ServerResponseParseHelper.ParseClass_GameUserCardLockResponse(dictionary, this);
		while(true)
		{
			try
			{
				if(enmr.MoveNext()==false)
				{
					break;
				}
			}
			catch(System.Exception e)
			{
				SetException( e );
				break;
			}
			yield return enmr;
		}
	}

}

public class GameUserCardLockRequest : ServerWebRequestFunctions
{
	public long uniq_id;

    private GameUserCardLockRequest(long uniq_id)
        : base()
    {
        // Registering both factories here means every instance built by Create can produce its own
        // request and response objects.
        this.ReqFactoryDelegate = RequestFactory;
        this.RespFactoryDelegate = ResponseFactory;

        this.uniq_id = uniq_id;
    }

    public static GameUserCardLockRequest Create(long uniq_id)
    {
        return new GameUserCardLockRequest(
            uniq_id);
    }

    /// <summary>
    /// リクエストファクトリ
    /// </summary>
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        // The endpoint is appended to whichever base URL the caller passes in.
        string stURL = stBaseURL + "game/UserCardLock.do";

        // リクエストクラス構築
        WWWForm form = new WWWForm();

        // uniq_id is sent as its decimal string form in a form field.
        form.AddField("uniq_id", uniq_id.ToString() );

        ServerWebRequest request = new ServerWebRequest(stURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUserCardLock" , funcs);
        {
            // Marks the call as needing a session and sends it to the SIM server type.
            request.sessionExist = true;
            request.ServerType = SERVER_TYPE.SIM;
        }

        return request;
    }

    /// <summary>
    /// リクエストファクトリ
    /// </summary>
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
    {
        // Uses the base URL from NetworkContext at the moment the request is built.
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }

    /// <summary>
    /// レスポンスファクトリ
    /// </summary>
    public static ServerWebResponse ResponseFactory()
    {
        // Returns a zero-filled response that ParseResponse then fills from the server data.
        return new GameUserCardLockResponse ();
    }
}
