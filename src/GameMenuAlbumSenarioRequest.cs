/*
 * Builds a request for game/MenuAlbumSenario.do that carries no form fields and is marked
 * sessionExist true on the SIM server type, and supplies GameMenuAlbumSenarioResponse for the
 * reply through the base class delegates.
 */
using UnityEngine;

public class GameMenuAlbumSenarioRequest : ServerWebRequestFunctions {



private static ServerWebRequestFunctions.ServerResponseFactoryDelegate delServerResponseFactoryDelegate;



/// <summary>
/// Wires the instance-bound request delegate and the static response delegate; Create is the only
/// caller.
/// </summary>
private GameMenuAlbumSenarioRequest() {
ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
RespFactoryDelegate = ResponseFactory;
}



public static GameMenuAlbumSenarioRequest Create() {
return new GameMenuAlbumSenarioRequest();
}


public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL) {
// A base of "s/" gives "s/game/MenuAlbumSenario.do"; without the trailing slash the segments
// merge.
string url = stBaseURL + "game/MenuAlbumSenario.do";
WWWForm form = new WWWForm();
return new ServerWebRequest(url,
form,
rspDelegate,
rspErrDelegate,
errmsgHandler,
errmsgHandlerFatal,
"GameMenuAlbumSenario",
funcs) { sessionExist = true,
ServerType = SERVER_TYPE.SIM};
}



public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs) {
// Fills in the base URL so callers of the delegate need only the callbacks.
return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
}


public static ServerWebResponse ResponseFactory() {
return new GameMenuAlbumSenarioResponse();
}

}
