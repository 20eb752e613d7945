/*
 * Requests game/DramaList.do with an empty form and sessionExist false, the same flag
 * GameDramaBaseRequest uses, and registers GameDramaListResponse as the type built for the reply.
 */
using UnityEngine;

public class GameDramaListRequest : ServerWebRequestFunctions {



private static ServerWebRequestFunctions.ServerResponseFactoryDelegate delServerResponseFactoryDelegate;



/// <summary>
/// Stores RequestFactory as an instance-bound delegate, so the base class can build the request
/// later without knowing this type.
/// </summary>
private GameDramaListRequest() {
ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
RespFactoryDelegate = ResponseFactory;
}



public static GameDramaListRequest Create() {
return new GameDramaListRequest();
}


public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL) {
// The URL is plain concatenation: a base of "a/" yields "a/game/DramaList.do", while a base
// without the trailing slash runs straight into "game".
string url = stBaseURL + "game/DramaList.do";
WWWForm form = new WWWForm();
return new ServerWebRequest(url,
form,
rspDelegate,
rspErrDelegate,
errmsgHandler,
errmsgHandlerFatal,
"GameDramaList",
funcs) { sessionExist = false,
ServerType = SERVER_TYPE.SIM};
}



public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs) {
return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
}


public static ServerWebResponse ResponseFactory() {
return new GameDramaListResponse();
}

}
