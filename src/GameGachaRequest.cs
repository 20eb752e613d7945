///////////////////////////////////////////////////////////
// GameGachaRequest.
///////////////////////////////////////////////////////////
public class GameGachaRequest : ServerWebRequestFunctions
{
	// Properties.
	public int category;

	// Constructor.
	GameGachaRequest(int _category)
	{
		// The bound delegate reads category only when invoked, so the assignment below is in time.
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		// Fixes the response type to GameGachaResponse.
		RespFactoryDelegate = GameGachaRequest.ResponseFactory;

		// Not validated; any int category is sent.
		category = _category;
	}
	/// <summary>
	/// The private constructor leaves this as the sole entry point.
	/// </summary>
	public static GameGachaRequest Create(int _category)
	{
		return new GameGachaRequest(_category);
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Appended directly to the base URL, which must end with a slash.
		string s = stBaseURL + "game/Gacha.do";

		UnityEngine.WWWForm f = new UnityEngine.WWWForm();
		// Posted under the key category as decimal text, e.g. 2 as "2".
		f.AddField("category", this.category.ToString());



		// Flagged sessionExist = true and SERVER_TYPE.SIM, labelled "GameGacha".
		return new ServerWebRequest(s, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGacha", funcs) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Supplies NetworkContext.baseURL when called, since the delegate signature has no URL
		// parameter.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		// Returns a new response per call.
		return new GameGachaResponse();
	}
}
