///////////////////////////////////////////////////////////
// GameGachaListRequest.
///////////////////////////////////////////////////////////
public class GameGachaListRequest : ServerWebRequestFunctions
{
	// Properties.
	public int gacha_id;

	// Constructor.
	GameGachaListRequest(int _gacha_id)
	{
		// The instance delegate reads gacha_id when the request is built, not at construction.
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		// Sets GameGachaListResponse as the expected response type.
		RespFactoryDelegate = GameGachaListRequest.ResponseFactory;

		// No check is made on the id; zero or negative values are sent as is.
		gacha_id = _gacha_id;
	}
	/// <summary>
	/// The constructor is private, so requests are created only here.
	/// </summary>
	public static GameGachaListRequest Create(int _gacha_id)
	{
		return new GameGachaListRequest(_gacha_id);
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Concatenation means the base URL must end in a slash.
		string s = stBaseURL + "game/GachaList.do";

		UnityEngine.WWWForm f = new UnityEngine.WWWForm();
		// Sent under the key gacha_id as decimal text.
		f.AddField("gacha_id", this.gacha_id.ToString());



		// Built with sessionExist = true and SERVER_TYPE.SIM, labelled "GameGachaList".
		return new ServerWebRequest(s, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGachaList", funcs) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Fills in the base URL from NetworkContext at call time, matching the delegate signature.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		// Returns a new response object on every call.
		return new GameGachaListResponse();
	}
}
