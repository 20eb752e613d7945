///////////////////////////////////////////////////////////
// GameGachaProbabilityRequest.
///////////////////////////////////////////////////////////
public class GameGachaProbabilityRequest : ServerWebRequestFunctions
{
	// Properties.
	public int gacha_id;

	// Constructor.
	GameGachaProbabilityRequest(int _gacha_id)
	{
		// Bound to this instance so gacha_id is read when the delegate runs.
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		// Pairs this request with GameGachaProbabilityResponse through the static factory.
		RespFactoryDelegate = GameGachaProbabilityRequest.ResponseFactory;

		// Stored as given; the server gets whatever int the caller passed.
		gacha_id = _gacha_id;
	}
	/// <summary>
	/// Only public creation path, because the constructor is private.
	/// </summary>
	public static GameGachaProbabilityRequest Create(int _gacha_id)
	{
		return new GameGachaProbabilityRequest(_gacha_id);
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The base URL is joined by concatenation and must end with a slash.
		string s = stBaseURL + "game/GachaProbability.do";

		UnityEngine.WWWForm f = new UnityEngine.WWWForm();
		// For gacha_id 30 the form carries gacha_id=30.
		f.AddField("gacha_id", this.gacha_id.ToString());



		// Uses sessionExist = true and SERVER_TYPE.SIM with the label "GameGachaProbability".
		return new ServerWebRequest(s, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGachaProbability", funcs) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Reads NetworkContext.baseURL at call time and passes it to the shared builder.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		// Each call returns a fresh GameGachaProbabilityResponse.
		return new GameGachaProbabilityResponse();
	}
}
