/*
 * Wraps game/InventoryPartsList.do as a session-marked SIM request with no form fields, and
 * supplies GameInventoryPartsListResponse for the reply through the delegates set on the base
 * class.
 */
using UnityEngine;

public class GameInventoryPartsListRequest : ServerWebRequestFunctions {



private static ServerWebRequestFunctions.ServerResponseFactoryDelegate delServerResponseFactoryDelegate;



/// <summary>
/// The only constructor is private; Create calls it and it wires both factory delegates before the
/// object is used.
/// </summary>
private GameInventoryPartsListRequest() {
ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
RespFactoryDelegate = ResponseFactory;
}



public static GameInventoryPartsListRequest Create() {
return new GameInventoryPartsListRequest();
}


public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL) {
// The form is left empty, yet it is still handed to ServerWebRequest along with the URL.
string url = stBaseURL + "game/InventoryPartsList.do";
WWWForm form = new WWWForm();
return new ServerWebRequest(url,
form,
rspDelegate,
rspErrDelegate,
errmsgHandler,
errmsgHandlerFatal,
"GameInventoryPartsList",
funcs) { sessionExist = true,
ServerType = SERVER_TYPE.SIM};
}



public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs) {
// Because NetworkContext.baseURL is read here rather than stored, a base change applies to every
// later build.
return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
}


public static ServerWebResponse ResponseFactory() {
return new GameInventoryPartsListResponse();
}

}
