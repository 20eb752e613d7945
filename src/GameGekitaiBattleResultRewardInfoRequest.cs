/*
 * Sends two IDs to the game server's GekitaiBattleResultRewardInfo endpoint. Create passes
 * gekitai_id and detail_id to the private constructor, which stores them and registers
 * RequestFactory and ResponseFactory in the inherited delegate fields. RequestFactory supplies
 * NetworkContext.baseURL, and RequestFactory_Common appends the path, adds both IDs to a form and
 * returns a ServerWebRequest with sessionExist true and SERVER_TYPE.SIM.
 */
using UnityEngine;
public class GameGekitaiBattleResultRewardInfoRequest : ServerWebRequestFunctions
{
	public int gekitai_id;

	public int detail_id;

	private GameGekitaiBattleResultRewardInfoRequest(int gekitai_id, int detail_id)
	{
		// The delegates are set before the fields, but RequestFactory reads the fields only when
		// it is invoked, so this order is harmless.
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;
		this.gekitai_id = gekitai_id;
		this.detail_id = detail_id;
	}

	public static GameGekitaiBattleResultRewardInfoRequest Create(int gekitai_id, int detail_id)
	{
		return new GameGekitaiBattleResultRewardInfoRequest(gekitai_id, detail_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/GekitaiBattleResultRewardInfo.do";
		WWWForm wwwform = new WWWForm();
		// Field names match the member names, so gekitai_id 5 and detail_id 1 are sent as "5" and
		// "1".
		wwwform.AddField("gekitai_id", this.gekitai_id.ToString());
		wwwform.AddField("detail_id", this.detail_id.ToString());
		return new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGekitaiBattleResultRewardInfo", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGekitaiBattleResultRewardInfoResponse();
	}
}
