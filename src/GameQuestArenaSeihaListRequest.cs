/*
 * Builds the parameterless request for game/QuestArenaSeihaList.do. The constructor, reachable
 * only through Create, wires the inherited factory delegates. RequestFactory fills in
 * NetworkContext.baseURL, and RequestFactory_Common assembles the URL, an empty form, and the
 * sessionExist and SIM ServerType settings. ResponseFactory supplies a
 * GameQuestArenaSeihaListResponse.
 */
using UnityEngine;

public class GameQuestArenaSeihaListRequest : ServerWebRequestFunctions
{
    //---------------------------
	// インスタンス取得
	//---------------------------
    private GameQuestArenaSeihaListRequest()
    {
        ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        RespFactoryDelegate = ResponseFactory;
    }

    public static GameQuestArenaSeihaListRequest Create()
    {
        return new GameQuestArenaSeihaListRequest();
    }


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Request URLを作る
		string stURL = stBaseURL + "game/QuestArenaSeihaList.do";
		// Nothing is added to this form, so the endpoint receives no parameters.
		WWWForm wForm = new WWWForm();

        // The string argument is the class name without its Request suffix, as in the other
        // requests in these files.
        ServerWebRequest req = new ServerWebRequest(stURL, wForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameQuestArenaSeihaList", funcs);

		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;

		return req;
	}

    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}


	//---------------------------
	// レスポンスファクトリ
	//---------------------------
	public static ServerWebResponse ResponseFactory()
	{
		return new GameQuestArenaSeihaListResponse();
	}

}
