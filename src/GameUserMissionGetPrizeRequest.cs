using UnityEngine;

/// <summary>
/// Sends one id and a type to game/UserMissionGetPrize.do, with sessionExist true and ServerType
/// SIM, and pairs the request with a GameUserMissionGetPrizeResponse factory through the base class
/// delegates.
/// </summary>
public class GameUserMissionGetPrizeRequest : ServerWebRequestFunctions {

/// <summary>
/// Both public fields are read only at build time, so edits made after Create still reach the form.
/// </summary>
public int id;
public int type;



private static ServerWebRequestFunctions.ServerResponseFactoryDelegate delServerResponseFactoryDelegate;



private GameUserMissionGetPrizeRequest(int id, int type) {
ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
RespFactoryDelegate = ResponseFactory;
this.id = id;
this.type = type;
}



public static GameUserMissionGetPrizeRequest Create(int id, int type) {
return new GameUserMissionGetPrizeRequest(id, type);
}


public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL) {
string url = stBaseURL + "game/UserMissionGetPrize.do";
WWWForm form = new WWWForm();
// Fields go in id then type, each as decimal text; id 15 with type 2 yields id=15 and type=2.
form.AddField("id", id.ToString());
form.AddField("type", type.ToString());
return new ServerWebRequest(url,
form,
rspDelegate,
rspErrDelegate,
errmsgHandler,
errmsgHandlerFatal,
"GameUserMissionGetPrize",
funcs) { sessionExist = true,
ServerType = SERVER_TYPE.SIM};
}



public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs) {
// Uses the current NetworkContext.baseURL and passes the callbacks on unchanged.
return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
}


public static ServerWebResponse ResponseFactory() {
// Static, so the response delegate keeps no reference to this request.
return new GameUserMissionGetPrizeResponse();
}

}
