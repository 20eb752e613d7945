/*
 * Builds the call that posts a unit's unique id, a pilot chip uid and a slot number to
 * game/UnitSetPilotChipExec.do, and pairs it with GameUnitSetPilotChipExecResponse.
 * PilotChangeConnector creates it through Create. The constructor registers the two factory
 * delegates, and RequestFactory hands NetworkContext.baseURL to RequestFactory_Common, which fills
 * the form and configures the request.
 */
using UnityEngine;

public class GameUnitSetPilotChipExecRequest : ServerWebRequestFunctions {

	/* ================ 変数 ================ */
	
	public long uniq_id;
	/// <summary>
	/// These 0 initializers are always replaced in the private constructor, the only way an
	/// instance is made.
	/// </summary>
	public long p_chip_uid = 0;
	public int slot = 0;
	
	private static ServerWebRequestFunctions.ServerResponseFactoryDelegate respfactory_ = null;
	
	/* ================ 初期化 ================ */
	private GameUnitSetPilotChipExecRequest( long uniq_id, long p_chip_uid, int slot ) 
	{
		this.ReqFactoryDelegate  = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;
		
		this.uniq_id = uniq_id;
		this.p_chip_uid = p_chip_uid;
		this.slot = slot;
	}
	
	/* ================ 生成 ================ */
	
	public static GameUnitSetPilotChipExecRequest Create( long uniq_id, long p_chip_uid, int slot ) 
	{
		return new GameUnitSetPilotChipExecRequest(uniq_id, p_chip_uid, slot);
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
		string strURL = stBaseURL + "game/UnitSetPilotChipExec.do";
		
		// フィールド生成
		WWWForm form = new WWWForm();
		// The three values are posted as decimal text under the same names as the fields, in the
		// order uniq_id, p_chip_uid, slot.
		form.AddField("uniq_id", uniq_id.ToString());
		form.AddField("p_chip_uid", p_chip_uid.ToString());
		form.AddField("slot", slot.ToString());
		
		// Request生成
		var req = new ServerWebRequest(
			strURL,
			form,
			rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			"GameUnitSetPilotChipExec",
			funcs
			);
		
		// As in the other pilot chip requests, the call needs a session and goes to the SIM server
		// type. The label matches the response's __type.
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
		return new GameUnitSetPilotChipExecResponse();
	}
	
}
