///////////////////////////////////////////////////////////
// GameFriendRemoveAllOfferRequest.
///////////////////////////////////////////////////////////
public class GameFriendRemoveAllOfferRequest : ServerWebRequestFunctions
{
	// Constructor.
	GameFriendRemoveAllOfferRequest()
	{
		// The bound delegate needs no data from this object, since the request carries no fields.
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		// Ties this request to GameFriendRemoveAllOfferResponse.
		RespFactoryDelegate = GameFriendRemoveAllOfferRequest.ResponseFactory;

	}
	/// <summary>
	/// The private constructor leaves this as the only way to create the request.
	/// </summary>
	public static GameFriendRemoveAllOfferRequest Create()
	{
		return new GameFriendRemoveAllOfferRequest();
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Appended straight to the base URL, so a missing trailing slash there would corrupt the
		// path.
		string s = stBaseURL + "game/FriendRemoveAllOffer.do";

		// The form has no fields; the endpoint acts on no client-supplied id.
		UnityEngine.WWWForm f = new UnityEngine.WWWForm();



		// Built with sessionExist = true and SERVER_TYPE.SIM under the label
		// "GameFriendRemoveAllOffer".
		return new ServerWebRequest(s, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameFriendRemoveAllOffer", funcs) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Looks up NetworkContext.baseURL when called and hands it to the shared builder above.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		// Returns a new response object each time.
		return new GameFriendRemoveAllOfferResponse();
	}
}
