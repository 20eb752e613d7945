/*
 * Sends two IDs to the game server's GekitaiAutoPartySelect endpoint. Create passes gekitai_id and
 * detail_id to the private constructor, which stores them and registers RequestFactory and
 * ResponseFactory as the inherited delegates. RequestFactory supplies NetworkContext.baseURL, and
 * RequestFactory_Common adds both IDs to a form and returns a ServerWebRequest with sessionExist
 * true and SERVER_TYPE.SIM.
 */
using UnityEngine;
public class GameGekitaiAutoPartySelectRequest : ServerWebRequestFunctions
{
	public int gekitai_id;

	public int detail_id;

	private GameGekitaiAutoPartySelectRequest(int gekitai_id, int detail_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;
		this.gekitai_id = gekitai_id;
		this.detail_id = detail_id;
	}

	/// <summary>
	/// Arguments keep their order, gekitai_id first; swapping the two ints here would still
	/// compile.
	/// </summary>
	public static GameGekitaiAutoPartySelectRequest Create(int gekitai_id, int detail_id)
	{
		return new GameGekitaiAutoPartySelectRequest(gekitai_id, detail_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/GekitaiAutoPartySelect.do";
		WWWForm wwwform = new WWWForm();
		// Create(3, 12) yields the fields gekitai_id "3" and detail_id "12".
		wwwform.AddField("gekitai_id", this.gekitai_id.ToString());
		wwwform.AddField("detail_id", this.detail_id.ToString());
		return new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGekitaiAutoPartySelect", funcs)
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
		return new GameGekitaiAutoPartySelectResponse();
	}
}
