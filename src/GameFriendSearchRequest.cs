///////////////////////////////////////////////////////////
// GameFriendSearchRequest.
///////////////////////////////////////////////////////////
public class GameFriendSearchRequest : ServerWebRequestFunctions
{
	// Properties.
	public int code;

	// Constructor.
	GameFriendSearchRequest(int _code)
	{
		// Bound to this instance, so code is read when the delegate builds the request.
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		// Fixes the response type to GameFriendSearchResponse.
		RespFactoryDelegate = GameFriendSearchRequest.ResponseFactory;

		// Kept as an int, so it is sent as decimal text and any leading zeros a caller typed are
		// lost.
		code = _code;
	}
	/// <summary>
	/// Only public way to build the request, since the constructor is private.
	/// </summary>
	public static GameFriendSearchRequest Create(int _code)
	{
		return new GameFriendSearchRequest(_code);
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Appended to the base URL with no separator, which must already end in a slash.
		string s = stBaseURL + "game/FriendSearch.do";

		UnityEngine.WWWForm f = new UnityEngine.WWWForm();
		// For code 123456 the form carries code=123456.
		f.AddField("code", this.code.ToString());



		// Marked sessionExist = true and SERVER_TYPE.SIM, labelled "GameFriendSearch".
		return new ServerWebRequest(s, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameFriendSearch", funcs) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Supplies NetworkContext.baseURL at call time to the shared builder.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		// Returns a fresh response per call.
		return new GameFriendSearchResponse();
	}
}
