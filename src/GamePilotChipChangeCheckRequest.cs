/*
 * Builds the server call that posts a unit id to game/PilotChipChangeCheck.do and pairs it with a
 * GamePilotChipChangeCheckResponse. Callers get an instance through Create. Its private
 * constructor registers RequestFactory and ResponseFactory as the request's delegates.
 * RequestFactory then passes NetworkContext.baseURL to RequestFactory_Common, which builds the
 * form and the ServerWebRequest.
 */
using UnityEngine;

public class GamePilotChipChangeCheckRequest : ServerWebRequestFunctions {

	/* ================ 変数 ================ */
	
	public int unit_id;
	
	private static ServerWebRequestFunctions.ServerResponseFactoryDelegate respfactory_ = null;
	
	/* ================ 初期化 ================ */
	private GamePilotChipChangeCheckRequest( int unit_id ) 
	{
		// Wiring both delegates at construction means every instance made by Create already
		// carries its request and response factories.
		this.ReqFactoryDelegate  = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;
		
		this.unit_id = unit_id;
	}
	
	/* ================ 生成 ================ */
	
	public static GamePilotChipChangeCheckRequest Create( int unit_id ) 
	{
		return new GamePilotChipChangeCheckRequest(unit_id);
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
		string strURL = stBaseURL + "game/PilotChipChangeCheck.do";
		
		// フィールド生成
		WWWForm form = new WWWForm();
		// unit_id is sent as its decimal text, so a unit id of 25 is posted as the field value
		// "25".
		form.AddField("unit_id", unit_id.ToString());
		
		// Request生成
		var req = new ServerWebRequest(
			strURL,
			form,
			rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			"GamePilotChipChangeCheck",
			funcs
			);
		
		// The label passed above equals the __type set by GamePilotChipChangeCheckResponse. The
		// request is also marked as needing a session and is routed to the SIM server type.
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
		// The base URL and the path are joined by plain concatenation, so NetworkContext.baseURL
		// has to end in a separator for the path to stay valid.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	
	/* ================ Response生成インターフェース ================ */
	
	public static ServerWebResponse ResponseFactory() {
		return new GamePilotChipChangeCheckResponse();
	}
	
}
