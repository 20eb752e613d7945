///////////////////////////////////////////////////////////
// GameFriendRemoveOfferRequest.
///////////////////////////////////////////////////////////
public class GameFriendRemoveOfferRequest : ServerWebRequestFunctions
{
	// Properties.
	public int user_id;

	// Constructor.
	GameFriendRemoveOfferRequest(int _user_id)
	{
		// Because the delegate is bound to this instance, user_id is read when the request is
		// built, not here.
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		// The static factory fixes the response type to GameFriendRemoveOfferResponse.
		RespFactoryDelegate = GameFriendRemoveOfferRequest.ResponseFactory;

		// Stored without checks; any int, including zero, is sent.
		user_id = _user_id;
	}
	/// <summary>
	/// Sole public creation path, as the constructor is private.
	/// </summary>
	public static GameFriendRemoveOfferRequest Create(int _user_id)
	{
		return new GameFriendRemoveOfferRequest(_user_id);
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Plain concatenation requires the base URL to end with a slash.
		string s = stBaseURL + "game/FriendRemoveOffer.do";

		UnityEngine.WWWForm f = new UnityEngine.WWWForm();
		// Sent under the key user_id; a value of 42 is posted as "42".
		f.AddField("user_id", this.user_id.ToString());



		// Flagged sessionExist = true and SERVER_TYPE.SIM, labelled "GameFriendRemoveOffer".
		return new ServerWebRequest(s, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameFriendRemoveOffer", funcs) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Provides the base URL from NetworkContext at call time to fit the delegate signature.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		// Creates a fresh response on every call.
		return new GameFriendRemoveOfferResponse();
	}
}
