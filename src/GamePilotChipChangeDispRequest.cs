/*
 * Builds the server call that posts a unique id, an image id and a display type to
 * game/PilotChipChangeDisp.do, and pairs it with a GamePilotChipChangeDispResponse. Create calls
 * the private constructor, which stores the three values and registers RequestFactory and
 * ResponseFactory as delegates. RequestFactory supplies NetworkContext.baseURL to
 * RequestFactory_Common, which assembles the form and the ServerWebRequest.
 */
using UnityEngine;

public class GamePilotChipChangeDispRequest : ServerWebRequestFunctions {

	/* ================ 変数 ================ */
	
	public long uniq_id;
	public int image_id;
	public int disp_type;
	
	private static ServerWebRequestFunctions.ServerResponseFactoryDelegate respfactory_ = null;
	
	/* ================ 初期化 ================ */
	private GamePilotChipChangeDispRequest( long uniq_id, int image_id, int disp_type ) 
	{
		this.ReqFactoryDelegate  = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;
		
		this.uniq_id = uniq_id;
		this.image_id = image_id;
		this.disp_type = disp_type;
	}
	
	/* ================ 生成 ================ */
	
	public static GamePilotChipChangeDispRequest Create( long uniq_id, int image_id, int disp_type ) 
	{
		return new GamePilotChipChangeDispRequest(uniq_id, image_id, disp_type);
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
		string strURL = stBaseURL + "game/PilotChipChangeDisp.do";
		
		// フィールド生成
		WWWForm form = new WWWForm();
		// All three values are posted as decimal text under the same names as the fields, so a
		// uniq_id of 1234567890123 is sent as "1234567890123".
		form.AddField("uniq_id", uniq_id.ToString());
		form.AddField("image_id", image_id.ToString());
		form.AddField("disp_type", disp_type.ToString());
		
		// Request生成
		var req = new ServerWebRequest(
			strURL,
			form,
			rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			"GamePilotChipChangeDisp",
			funcs
			);
		
		// Like the other pilot chip requests, this one is marked as needing a session and is sent
		// to the SIM server type. Its label equals the __type of the matching response.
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
		// A caller that needs another host can call RequestFactory_Common directly with its own
		// base URL. That URL is joined to the path with no separator added.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	
	/* ================ Response生成インターフェース ================ */
	
	public static ServerWebResponse ResponseFactory() {
		return new GamePilotChipChangeDispResponse();
	}
	
}
