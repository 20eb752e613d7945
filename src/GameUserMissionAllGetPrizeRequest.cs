using UnityEngine;

/// <summary>
/// Posts a list of ids plus a type to game/UserMissionAllGetPrize.do, with sessionExist true and
/// ServerType SIM, and registers GameUserMissionAllGetPrizeResponse for the reply.
/// </summary>
public class GameUserMissionAllGetPrizeRequest : ServerWebRequestFunctions {

/// <summary>
/// The array reference is stored, not copied, so changes the caller makes to its elements before
/// the build are what gets sent.
/// </summary>
public int[] ids;
public int type;



private static ServerWebRequestFunctions.ServerResponseFactoryDelegate delServerResponseFactoryDelegate;



private GameUserMissionAllGetPrizeRequest(int[] ids, int type) {
ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
RespFactoryDelegate = ResponseFactory;
this.ids = ids;
this.type = type;
}



public static GameUserMissionAllGetPrizeRequest Create(int[] ids, int type) {
return new GameUserMissionAllGetPrizeRequest(ids, type);
}


public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL) {
string url = stBaseURL + "game/UserMissionAllGetPrize.do";
WWWForm form = new WWWForm();
// A null or empty array adds no ids field at all, but type is still sent.
if (ids != null && ids.Length > 0)
{
// Each element becomes its own "ids" field, in array order, and duplicates are kept; for example
// ids {3, 7} gives ids=3 and ids=7.
foreach (int id in ids)
form.AddField("ids", id.ToString());
}

// Added after the ids, so it comes last in the form.
form.AddField("type", type.ToString());
return new ServerWebRequest(url,
form,
rspDelegate,
rspErrDelegate,
errmsgHandler,
errmsgHandlerFatal,
"GameUserMissionAllGetPrize",
funcs) { sessionExist = true,
ServerType = SERVER_TYPE.SIM};
}



public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs) {
return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
}


public static ServerWebResponse ResponseFactory() {
return new GameUserMissionAllGetPrizeResponse();
}

}
