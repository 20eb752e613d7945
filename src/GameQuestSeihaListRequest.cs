/*
 * Builds the parameterless request for game/QuestSeihaList.do. Create returns an instance whose
 * constructor binds the inherited factory delegates. RequestFactory supplies
 * NetworkContext.baseURL, and RequestFactory_Common attaches an empty form and sets sessionExist
 * and ServerType SIM. ResponseFactory returns a GameQuestSeihaListResponse.
 */
using UnityEngine;

public class GameQuestSeihaListRequest : ServerWebRequestFunctions
{
    //---------------------------
	// インスタンス取得
	//---------------------------
    private GameQuestSeihaListRequest()
    {
        ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        RespFactoryDelegate = ResponseFactory;
    }

    public static GameQuestSeihaListRequest Create()
    {
        return new GameQuestSeihaListRequest();
    }


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Request URLを作る
		string stURL = stBaseURL + "game/QuestSeihaList.do";
		// The form stays empty, yet it is still handed to ServerWebRequest just like the forms of
		// requests that carry fields.
		WWWForm wForm = new WWWForm();

        ServerWebRequest req = new ServerWebRequest(stURL, wForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameQuestSeihaList", funcs);

		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;

		return req;
	}

    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Each call builds a new form and a new request, so one instance can produce several
		// independent requests.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}


	//---------------------------
	// レスポンスファクトリ
	//---------------------------
	public static ServerWebResponse ResponseFactory()
	{
		return new GameQuestSeihaListResponse();
	}

}
