/*
 * Builds a ServerWebRequest for game/CommonMainMenuInfo.do with an empty WWWForm, and registers
 * GameCommonMainMenuInfoResponse as the object made for the reply; both factories reach the base
 * class as delegates.
 */
using UnityEngine;

public class GameCommonMainMenuInfoRequest : ServerWebRequestFunctions {



private static ServerWebRequestFunctions.ServerResponseFactoryDelegate delServerResponseFactoryDelegate;



/// <summary>
/// Private, so Create is the only way to get an instance. It binds RequestFactory to this instance
/// as the request delegate and uses the static ResponseFactory as the response delegate.
/// </summary>
private GameCommonMainMenuInfoRequest() {
ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
RespFactoryDelegate = ResponseFactory;
}



public static GameCommonMainMenuInfoRequest Create() {
return new GameCommonMainMenuInfoRequest();
}


public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL) {
// The path has no leading slash, so stBaseURL must end with one.
string url = stBaseURL + "game/CommonMainMenuInfo.do";
WWWForm form = new WWWForm();
// The name string passed here is the class name without the Request suffix.
return new ServerWebRequest(url,
form,
rspDelegate,
rspErrDelegate,
errmsgHandler,
errmsgHandlerFatal,
"GameCommonMainMenuInfo",
funcs) { sessionExist = true,
ServerType = SERVER_TYPE.SIM};
}



public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs) {
// Reads NetworkContext.baseURL at call time, so each build uses whatever base is current then.
return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
}


public static ServerWebResponse ResponseFactory() {
return new GameCommonMainMenuInfoResponse();
}

}
