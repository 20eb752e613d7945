///////////////////////////////////////////////////////////
// GameChipChangeViewRequest.
///////////////////////////////////////////////////////////
public class GameChipChangeViewRequest : ServerWebRequestFunctions
{
	// Properties.
	public int group_id;

	// Constructor.
	GameChipChangeViewRequest(int _group_id)
	{
		// Binding RequestFactory here means group_id is read when the delegate is invoked, so a
		// value changed after Create is what gets sent.
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		// The static response factory needs no instance, so it is assigned by method group.
		RespFactoryDelegate = GameChipChangeViewRequest.ResponseFactory;

		// Stored unchecked; zero or negative ids are passed to the server as is.
		group_id = _group_id;
	}
	/// <summary>
	/// Private constructor makes this the single entry point for building the request.
	/// </summary>
	public static GameChipChangeViewRequest Create(int _group_id)
	{
		return new GameChipChangeViewRequest(_group_id);
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Plain concatenation: the base URL must end with a slash.
		string s = stBaseURL + "game/ChipChangeView.do";

		UnityEngine.WWWForm f = new UnityEngine.WWWForm();
		// For group_id 12 the form carries group_id=12 as text.
		f.AddField("group_id", this.group_id.ToString());



		// Marked sessionExist = true and SERVER_TYPE.SIM, labelled "GameChipChangeView".
		return new ServerWebRequest(s, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameChipChangeView", funcs) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Fills in the base URL from NetworkContext at call time so callers of the delegate need
		// not pass one.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		// Each call yields a new GameChipChangeViewResponse.
		return new GameChipChangeViewResponse();
	}
}
