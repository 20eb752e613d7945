///////////////////////////////////////////////////////////
// GamePilotChipRequest.
///////////////////////////////////////////////////////////
public class GamePilotChipRequest : ServerWebRequestFunctions
{
	// Constructor.
	GamePilotChipRequest()
	{
		// The instance delegate is bound although this request has no fields to read.
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		// Sets GamePilotChipResponse as the expected response type.
		RespFactoryDelegate = GamePilotChipRequest.ResponseFactory;

	}
	/// <summary>
	/// Only public way to create the request, since the constructor is private.
	/// </summary>
	public static GamePilotChipRequest Create()
	{
		return new GamePilotChipRequest();
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The path is appended to the base URL, which needs a trailing slash.
		string s = stBaseURL + "game/PilotChip.do";

		// No fields are added, so an empty form is posted.
		UnityEngine.WWWForm f = new UnityEngine.WWWForm();



		// Carries sessionExist = true and SERVER_TYPE.SIM with the label "GamePilotChip".
		return new ServerWebRequest(s, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GamePilotChip", funcs) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Reads NetworkContext.baseURL at call time and forwards it to the shared builder.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		// Returns a new GamePilotChipResponse on every call.
		return new GamePilotChipResponse();
	}
}
