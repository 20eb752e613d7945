/*
 * Sends a single id field to game/DramaBase.do with sessionExist false and ServerType SIM, and
 * creates a GameDramaBaseResponse for the reply through the delegates registered on the base
 * class.
 */
using UnityEngine;

public class GameDramaBaseRequest : ServerWebRequestFunctions {

/// <summary>
/// Public and read only when RequestFactory_Common runs, so a change made after Create still
/// reaches the form.
/// </summary>
public int id;



private static ServerWebRequestFunctions.ServerResponseFactoryDelegate delServerResponseFactoryDelegate;



private GameDramaBaseRequest(int id) {
ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
RespFactoryDelegate = ResponseFactory;
this.id = id;
}



public static GameDramaBaseRequest Create(int id) {
return new GameDramaBaseRequest(id);
}


public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL) {
string url = stBaseURL + "game/DramaBase.do";
WWWForm form = new WWWForm();
// Sent as decimal text, e.g. id 12 becomes "12".
form.AddField("id", id.ToString());
return new ServerWebRequest(url,
form,
rspDelegate,
rspErrDelegate,
errmsgHandler,
errmsgHandlerFatal,
"GameDramaBase",
funcs) { sessionExist = false,
ServerType = SERVER_TYPE.SIM};
}



public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs) {
return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
}


/// <summary>
/// Static, so the response delegate holds no instance; each call yields a new response object.
/// </summary>
public static ServerWebResponse ResponseFactory() {
return new GameDramaBaseResponse();
}

}
