///////////////////////////////////////////////////////////
// GameFriendRemoveRequest.
///////////////////////////////////////////////////////////
public class GameFriendRemoveRequest : ServerWebRequestFunctions
{
	// Properties.
	public int uid;

	// Constructor.
	GameFriendRemoveRequest(int _uid)
	{
		// The instance delegate reads uid only when invoked, so its later assignment still reaches
		// the form.
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		// Pairs the request with GameFriendRemoveResponse through the static factory.
		RespFactoryDelegate = GameFriendRemoveRequest.ResponseFactory;

		// No range check: zero or negative values are passed on unchanged.
		uid = _uid;
	}
	/// <summary>
	/// The constructor is private, so this is the only way in; it just forwards the argument.
	/// </summary>
	public static GameFriendRemoveRequest Create(int _uid)
	{
		return new GameFriendRemoveRequest(_uid);
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The base URL must end with a slash, since the path is appended directly.
		string s = stBaseURL + "game/FriendRemove.do";

		UnityEngine.WWWForm f = new UnityEngine.WWWForm();
		// Posted under the key uid, unlike user_id in the offer-removal request.
		f.AddField("uid", this.uid.ToString());



		// Uses sessionExist = true and SERVER_TYPE.SIM with the label "GameFriendRemove".
		return new ServerWebRequest(s, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameFriendRemove", funcs) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Reads NetworkContext.baseURL when called, supplying the URL the delegate signature
		// omits.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		// Each call returns a new GameFriendRemoveResponse.
		return new GameFriendRemoveResponse();
	}
}
