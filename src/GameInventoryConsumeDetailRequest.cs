/*
 * Asks game/InventoryConsumeDetail.do for one item, sending item_id in the form with sessionExist
 * true and ServerType SIM, and pairs the request with a GameInventoryConsumeDetailResponse
 * factory.
 */
using UnityEngine;

public class GameInventoryConsumeDetailRequest : ServerWebRequestFunctions {

/// <summary>
/// Captured by the constructor but read only at request build time, so reassigning it before the
/// build changes what is sent.
/// </summary>
public int item_id;



private static ServerWebRequestFunctions.ServerResponseFactoryDelegate delServerResponseFactoryDelegate;



private GameInventoryConsumeDetailRequest(int item_id) {
ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
RespFactoryDelegate = ResponseFactory;
this.item_id = item_id;
}



public static GameInventoryConsumeDetailRequest Create(int item_id) {
return new GameInventoryConsumeDetailRequest(item_id);
}


public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL) {
string url = stBaseURL + "game/InventoryConsumeDetail.do";
WWWForm form = new WWWForm();
// The int is turned into decimal text, e.g. 305 becomes "305"; zero and negative values go out as
// they are.
form.AddField("item_id", item_id.ToString());
return new ServerWebRequest(url,
form,
rspDelegate,
rspErrDelegate,
errmsgHandler,
errmsgHandlerFatal,
"GameInventoryConsumeDetail",
funcs) { sessionExist = true,
ServerType = SERVER_TYPE.SIM};
}



public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs) {
// The callbacks are passed through untouched; only the base URL is filled in here.
return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
}


public static ServerWebResponse ResponseFactory() {
return new GameInventoryConsumeDetailResponse();
}

}
