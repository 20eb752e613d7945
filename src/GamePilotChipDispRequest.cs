/*
 * Builds the call that asks game/PilotChipDisp.do for the SSvPilotChipDisp entries tied to a long
 * unique id, and pairs it with GamePilotChipDispResponse. Create wraps the private constructor,
 * which registers RequestFactory and ResponseFactory. RequestFactory forwards
 * NetworkContext.baseURL to RequestFactory_Common, which posts uniq_id and sets the session and
 * server type.
 */
using UnityEngine;

public class GamePilotChipDispRequest : ServerWebRequestFunctions {

	/* ================ 変数 ================ */
	
	public long uniq_id;
	
	private static ServerWebRequestFunctions.ServerResponseFactoryDelegate respfactory_ = null;
	
	/* ================ 初期化 ================ */
	private GamePilotChipDispRequest( long uniq_id ) 
	{
		this.ReqFactoryDelegate  = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;
		
		this.uniq_id = uniq_id;
	}
	
	/* ================ 生成 ================ */
	
	public static GamePilotChipDispRequest Create( long uniq_id ) 
	{
		return new GamePilotChipDispRequest(uniq_id);
	}
	
	/* ================ Request生成インターフェース ================ */
	
	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL
		) {
		// URL生成
		string strURL = stBaseURL + "game/PilotChipDisp.do";
		
		// フィールド生成
		WWWForm form = new WWWForm();
		// uniq_id is a long, so ids past the int range, such as 5000000000, are posted in full as
		// decimal text.
		form.AddField("uniq_id", uniq_id.ToString());
		
		// Request生成
		var req = new ServerWebRequest(
			strURL,
			form,
			rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			"GamePilotChipDisp",
			funcs
			);
		
		// The label passed to ServerWebRequest is the same string the response constructor stores
		// in __type.
		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;
		
		return req;
	}
	
	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs
		) {
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	
	/* ================ Response生成インターフェース ================ */
	
	public static ServerWebResponse ResponseFactory() {
		return new GamePilotChipDispResponse();
	}
	
}
