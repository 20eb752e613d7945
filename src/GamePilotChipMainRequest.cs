using UnityEngine;

/// <summary>
/// Creates the request for game/PilotChipMain.do with an empty form, sessionExist true and
/// ServerType SIM, and registers GamePilotChipMainResponse as the reply object via the inherited
/// delegates.
/// </summary>
public class GamePilotChipMainRequest : ServerWebRequestFunctions {



private static ServerWebRequestFunctions.ServerResponseFactoryDelegate delServerResponseFactoryDelegate;



/// <summary>
/// Binds RequestFactory to this instance so the base class can build the request whenever it
/// chooses.
/// </summary>
private GamePilotChipMainRequest() {
ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
RespFactoryDelegate = ResponseFactory;
}



public static GamePilotChipMainRequest Create() {
return new GamePilotChipMainRequest();
}


public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL) {
// The empty form is still passed along, so the request carries no parameters.
string url = stBaseURL + "game/PilotChipMain.do";
WWWForm form = new WWWForm();
return new ServerWebRequest(url,
form,
rspDelegate,
rspErrDelegate,
errmsgHandler,
errmsgHandlerFatal,
"GamePilotChipMain",
funcs) { sessionExist = true,
ServerType = SERVER_TYPE.SIM};
}



public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs) {
// NetworkContext.baseURL is read fresh on each call, not cached.
return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
}


public static ServerWebResponse ResponseFactory() {
return new GamePilotChipMainResponse();
}

}
