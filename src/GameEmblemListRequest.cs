/*
 * Requests the emblem list from the game server with no parameters. The private constructor,
 * reached only through Create, registers RequestFactory and ResponseFactory in the inherited
 * delegate fields. RequestFactory supplies NetworkContext.baseURL, and RequestFactory_Common
 * appends the path and returns a ServerWebRequest with an empty form, sessionExist true and
 * SERVER_TYPE.SIM.
 */
using UnityEngine;
public class GameEmblemListRequest : ServerWebRequestFunctions
{
	private GameEmblemListRequest()
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;
	}

	public static GameEmblemListRequest Create()
	{
		return new GameEmblemListRequest();
	}

	/// <summary>
	/// The stBaseURL parameter lets the same request be built against any base, which must end with
	/// a slash because the path is appended directly.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/EmblemList.do";
		WWWForm wwwform = new WWWForm();
		return new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameEmblemList", funcs)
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
		return new GameEmblemListResponse();
	}
}
