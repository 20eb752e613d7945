///////////////////////////////////////////////////////////
// GameGachaExecRequest.
///////////////////////////////////////////////////////////
public class GameGachaExecRequest : ServerWebRequestFunctions
{
	// Properties.
	public int gacha_id;
	/// <summary>
	/// Both gacha_id and type are posted under their own names, unchecked.
	/// </summary>
	public int type;

	// Constructor.
	GameGachaExecRequest(int _gacha_id, int _type)
	{
		// The bound delegate reads gacha_id and type only when invoked, so assigning them after
		// this line is fine.
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		// Links the request to GameGachaExecResponse.
		RespFactoryDelegate = GameGachaExecRequest.ResponseFactory;

		gacha_id = _gacha_id;
		type = _type;
	}
	/// <summary>
	/// Private constructor makes this the single creation path; it only forwards its arguments.
	/// </summary>
	public static GameGachaExecRequest Create(int _gacha_id, int _type)
	{
		return new GameGachaExecRequest(_gacha_id, _type);
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The path is concatenated onto the base URL, which therefore needs a trailing slash.
		string s = stBaseURL + "game/GachaExec.do";

		UnityEngine.WWWForm f = new UnityEngine.WWWForm();
		// Values go out as decimal text, e.g. gacha_id 7 and type 1 as "7" and "1".
		f.AddField("gacha_id", this.gacha_id.ToString());
		f.AddField("type", this.type.ToString());



		// Flagged sessionExist = true and SERVER_TYPE.SIM under the label "GameGachaExec".
		return new ServerWebRequest(s, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGachaExec", funcs) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Reads NetworkContext.baseURL now, so the current base is used rather than one captured
		// at Create.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		// A new GameGachaExecResponse is made each call.
		return new GameGachaExecResponse();
	}
}
