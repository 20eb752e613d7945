/*
 * Sends a qid field to game/MenuAlbumSenarioPlay.do with sessionExist true and ServerType SIM, and
 * registers GameMenuAlbumSenarioPlayResponse as the type created for the reply.
 */
using UnityEngine;

public class GameMenuAlbumSenarioPlayRequest : ServerWebRequestFunctions {

/// <summary>
/// Public and mutable; the value in place when RequestFactory_Common runs is the one that is sent,
/// not the one given to Create.
/// </summary>
public int qid;



private static ServerWebRequestFunctions.ServerResponseFactoryDelegate delServerResponseFactoryDelegate;



private GameMenuAlbumSenarioPlayRequest(int qid) {
ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
RespFactoryDelegate = ResponseFactory;
this.qid = qid;
}



public static GameMenuAlbumSenarioPlayRequest Create(int qid) {
return new GameMenuAlbumSenarioPlayRequest(qid);
}


public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL) {
string url = stBaseURL + "game/MenuAlbumSenarioPlay.do";
WWWForm form = new WWWForm();
// The field name is "qid" and the value is its decimal text, e.g. 7 becomes "7".
form.AddField("qid", qid.ToString());
return new ServerWebRequest(url,
form,
rspDelegate,
rspErrDelegate,
errmsgHandler,
errmsgHandlerFatal,
"GameMenuAlbumSenarioPlay",
funcs) { sessionExist = true,
ServerType = SERVER_TYPE.SIM};
}



public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs) {
// Delegates to RequestFactory_Common with the current NetworkContext.baseURL.
return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
}


public static ServerWebResponse ResponseFactory() {
return new GameMenuAlbumSenarioPlayResponse();
}

}
