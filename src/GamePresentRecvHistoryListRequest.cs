/*
 * Builds the parameterless request for game/PresentRecvHistoryList.do. Create returns a new
 * instance whose constructor wires the inherited factory delegates. RequestFactory passes
 * NetworkContext.baseURL into RequestFactory_Common, which assembles the URL, attaches an empty
 * form, and sets sessionExist to true and ServerType to SIM. ResponseFactory pairs it with
 * GamePresentRecvHistoryListResponse.
 */
using UnityEngine;

public class GamePresentRecvHistoryListRequest : ServerWebRequestFunctions
{
    //---------------------------
	// インスタンス取得
	//---------------------------
    private GamePresentRecvHistoryListRequest()
    {
        ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        RespFactoryDelegate = ResponseFactory;
    }

    public static GamePresentRecvHistoryListRequest Create()
    {
        return new GamePresentRecvHistoryListRequest();
    }


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Request URLを作る
		string stURL = stBaseURL + "game/PresentRecvHistoryList.do";
		// No field is ever added, so the request carries an empty form; the base URL still needs a
		// trailing '/' because the path is appended directly.
		WWWForm wForm = new WWWForm();

        ServerWebRequest req = new ServerWebRequest(stURL, wForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GamePresentRecvHistoryList", funcs);

		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;

		return req;
	}

    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// RequestFactory_Common takes the base URL as a parameter, so a caller can target another
		// base; this overload always uses NetworkContext.baseURL.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}


	//---------------------------
	// レスポンスファクトリ
	//---------------------------
	public static ServerWebResponse ResponseFactory()
	{
		return new GamePresentRecvHistoryListResponse();
	}

}
