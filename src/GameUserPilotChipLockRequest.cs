/*
 * Defines the pilot chip lock API call in the same shape as the card lock call, with its own
 * endpoint and type name. GameUserPilotChipLockResponse receives uniq_id and is_lock from the
 * server reply. GameUserPilotChipLockRequest posts the chip's uniq_id to
 * game/UserPilotChipLock.do. The constructor wires up request and response factories for the
 * network layer, and Create builds an instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// パイロットチップロックAPIリクエスト
public class GameUserPilotChipLockResponse : ServerWebResponse
{
	public long uniq_id;
	/// <summary>
	/// Read by CardLockController as the new lock state and cast to byte for the user's chip list.
	/// </summary>
	public int is_lock;

	public GameUserPilotChipLockResponse ()
	{
		uniq_id	= 0;
		is_lock	= 0;

       // Names the response type after the API; the same name is given to the ServerWebRequest
       // below.
       __type = "GameUserPilotChipLock";
	}

	/// <summary>
	/// Response parser.
	/// </summary>
	public override System.Collections.IEnumerator ParseResponse ( System.Collections.Generic.Dictionary<string,object> dictionary )
	{
		// Advances the generated helper step by step. If MoveNext throws, the exception is stored
		// through SetException and parsing stops, so no partial step is yielded after the failure.
		System.Collections.IEnumerator enmr = ServerResponseParseHelper.ParseClass_GameUserPilotChipLockResponse(dictionary, this);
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

public class GameUserPilotChipLockRequest : ServerWebRequestFunctions
{
	public long uniq_id;

    private GameUserPilotChipLockRequest(long uniq_id)
        : base()
    {
        // Both factory delegates point at this instance, so the network layer can build the
        // request and a matching empty response from it.
        this.ReqFactoryDelegate = RequestFactory;
        this.RespFactoryDelegate = ResponseFactory;

        this.uniq_id = uniq_id;
    }

	/// <summary>
	/// The constructor is private, so this is the only entry point.
	/// </summary>
	public static GameUserPilotChipLockRequest Create(long uniq_id)
    {
		return new GameUserPilotChipLockRequest(
			uniq_id);
    }

    /// <summary>
    /// リクエストファクトリ
    /// </summary>
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        // Same base URL scheme as the card lock call, but a different endpoint.
        string stURL = stBaseURL + "game/UserPilotChipLock.do";

        // リクエストクラス構築
        WWWForm form = new WWWForm();

        // The chip's id is posted under the same field name, uniq_id, as for cards.
        form.AddField("uniq_id", uniq_id.ToString() );

		ServerWebRequest request = new ServerWebRequest(stURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUserPilotChipLock" , funcs);
        {
            // Requires an active session and targets the SIM server type, like the card lock
            // request.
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
        // Reads NetworkContext.baseURL each time a request is built.
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }

    /// <summary>
    /// レスポンスファクトリ
    /// </summary>
    public static ServerWebResponse ResponseFactory()
    {
        // Returns a fresh response with uniq_id and is_lock set to zero until parsing fills them.
        return new GameUserPilotChipLockResponse ();
    }
}
