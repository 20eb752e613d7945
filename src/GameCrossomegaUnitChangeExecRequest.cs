///////////////////////////////////////////////////////////
// GameCrossomegaUnitChangeExecRequest.
///////////////////////////////////////////////////////////
public class GameCrossomegaUnitChangeExecRequest : ServerWebRequestFunctions
{
	// Properties.
	public int id;
	/// <summary>
	/// Both id and unit_id are sent under their own names; neither is checked before sending.
	/// </summary>
	public int unit_id;

	// Constructor.
	GameCrossomegaUnitChangeExecRequest(int _id, int _unit_id)
	{
		// The bound instance delegate reads id and unit_id only when invoked, so the assignments
		// below take effect even though they come after it.
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		// Links this request to GameCrossomegaUnitChangeExecResponse via the static factory.
		RespFactoryDelegate = GameCrossomegaUnitChangeExecRequest.ResponseFactory;

		id = _id;
		unit_id = _unit_id;
	}
	/// <summary>
	/// The constructor is private, so all callers go through this method; it adds no checks.
	/// </summary>
	public static GameCrossomegaUnitChangeExecRequest Create(int _id, int _unit_id)
	{
		return new GameCrossomegaUnitChangeExecRequest(_id, _unit_id);
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The relative path is appended with no separator, so stBaseURL must end in a slash.
		string s = stBaseURL + "game/CrossomegaUnitChangeExec.do";

		UnityEngine.WWWForm f = new UnityEngine.WWWForm();
		// Values are posted as decimal text, e.g. id 5 and unit_id 1001 become "5" and "1001".
		f.AddField("id", this.id.ToString());
		f.AddField("unit_id", this.unit_id.ToString());



		// Carries sessionExist = true and SERVER_TYPE.SIM with the label
		// "GameCrossomegaUnitChangeExec".
		return new ServerWebRequest(s, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameCrossomegaUnitChangeExec", funcs) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Reads NetworkContext.baseURL now, so a base URL changed after Create still applies.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		// Returns a fresh response object per call.
		return new GameCrossomegaUnitChangeExecResponse();
	}
}
