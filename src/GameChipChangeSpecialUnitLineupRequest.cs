///////////////////////////////////////////////////////////
// GameChipChangeSpecialUnitLineupRequest.
///////////////////////////////////////////////////////////
public class GameChipChangeSpecialUnitLineupRequest : ServerWebRequestFunctions
{
	// Constructor.
	GameChipChangeSpecialUnitLineupRequest()
	{
		// RequestFactory is bound to this instance; this request has no fields, so the binding
		// carries no payload.
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		// Pairs this request with its response type through the static ResponseFactory below.
		RespFactoryDelegate = GameChipChangeSpecialUnitLineupRequest.ResponseFactory;

	}
	/// <summary>
	/// The only public way to get an instance, because the constructor is private.
	/// </summary>
	public static GameChipChangeSpecialUnitLineupRequest Create()
	{
		return new GameChipChangeSpecialUnitLineupRequest();
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The path is appended directly to the base URL, which therefore needs a trailing slash.
		string s = stBaseURL + "game/ChipChangeSpecialUnitLineup.do";

		// The form stays empty: the endpoint receives no parameters beyond what ServerWebRequest
		// adds itself.
		UnityEngine.WWWForm f = new UnityEngine.WWWForm();



		// Sent with sessionExist = true and SERVER_TYPE.SIM under the label
		// "GameChipChangeSpecialUnitLineup".
		return new ServerWebRequest(s, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameChipChangeSpecialUnitLineup", funcs) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Supplies the current NetworkContext.baseURL, read when this runs rather than when the
		// request was created.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		// Returns a new GameChipChangeSpecialUnitLineupResponse on each call.
		return new GameChipChangeSpecialUnitLineupResponse();
	}
}
