///////////////////////////////////////////////////////////
// GameCrossomegaUnitLineupRequest.
///////////////////////////////////////////////////////////
public class GameCrossomegaUnitLineupRequest : ServerWebRequestFunctions
{
	// Constructor.
	GameCrossomegaUnitLineupRequest()
	{
		// The instance method is bound even though this request has no fields to read.
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		// Sets the response type this request expects through the static factory.
		RespFactoryDelegate = GameCrossomegaUnitLineupRequest.ResponseFactory;

	}
	/// <summary>
	/// Only public constructor path, since the constructor itself is private.
	/// </summary>
	public static GameCrossomegaUnitLineupRequest Create()
	{
		return new GameCrossomegaUnitLineupRequest();
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Concatenated onto the base URL, which must end with a slash for a valid path.
		string s = stBaseURL + "game/CrossomegaUnitLineup.do";

		// No fields are added, so the posted form is empty.
		UnityEngine.WWWForm f = new UnityEngine.WWWForm();



		// Same flags as the other requests: sessionExist = true and SERVER_TYPE.SIM, labelled
		// "GameCrossomegaUnitLineup".
		return new ServerWebRequest(s, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameCrossomegaUnitLineup", funcs) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Adds the base URL that the delegate signature lacks, taken from NetworkContext at call
		// time.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		// A new GameCrossomegaUnitLineupResponse is made on every call.
		return new GameCrossomegaUnitLineupResponse();
	}
}
