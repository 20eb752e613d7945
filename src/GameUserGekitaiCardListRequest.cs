/*
 * Builds the parameterless request for game/UserGekitaiCardList.do and pairs it with a
 * GameUserGekitaiCardListResponse. The constructor hooks both factories into the base class
 * delegates, so the request and its response can be produced without referring to this subclass.
 * RequestFactory supplies the shared base URL, and RequestFactory_Common builds the URL and an
 * empty form and sets the flags.
 */
using UnityEngine;
public class GameUserGekitaiCardListRequest : ServerWebRequestFunctions
{
	private GameUserGekitaiCardListRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}
	/// <summary>
	/// Each call returns a new instance, and the private constructor makes this the only way to
	/// create one.
	/// </summary>
	public static GameUserGekitaiCardListRequest Create()
	{
		return new GameUserGekitaiCardListRequest();
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// There are no parameters, so the form carries no fields.
		string url = stBaseURL + "game/UserGekitaiCardList.do";
		WWWForm form = new WWWForm();
		ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUserGekitaiCardList", funcs);
		{
			request.sessionExist = true;
			request.ServerType = SERVER_TYPE.SIM;
		}
		return request;
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		return new GameUserGekitaiCardListResponse();
	}
}
