///////////////////////////////////////////////////////////
// GameChipChangeSpecialUnitExecRequest.
///////////////////////////////////////////////////////////
public class GameChipChangeSpecialUnitExecRequest : ServerWebRequestFunctions
{
	// Properties.
	public int id;
	/// <summary>
	/// Like id above, each of these fields is posted as a form field with the same name, and
	/// nothing here checks ranges, so zero or negative values reach the server as given.
	/// </summary>
	public int item_type;
	public int unit_id;
	public int unit_num;
	public int price;
	public int change_num;

	// Constructor.
	GameChipChangeSpecialUnitExecRequest(int _id, int _item_type, int _unit_id, int _unit_num, int _price, int _change_num)
	{
		// The delegate is bound to this instance, so the fields assigned below are read only when
		// the delegate runs, not now; that is why assigning them after this line is harmless.
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		// The response factory is static because building an empty response needs no request
		// state.
		RespFactoryDelegate = GameChipChangeSpecialUnitExecRequest.ResponseFactory;

		id = _id;
		item_type = _item_type;
		unit_id = _unit_id;
		unit_num = _unit_num;
		price = _price;
		change_num = _change_num;
	}
	/// <summary>
	/// The constructor is private, so this is the only way to build the request from outside the
	/// class; no argument is validated.
	/// </summary>
	public static GameChipChangeSpecialUnitExecRequest Create(int _id, int _item_type, int _unit_id, int _unit_num, int _price, int _change_num)
	{
		return new GameChipChangeSpecialUnitExecRequest(_id, _item_type, _unit_id, _unit_num, _price, _change_num);
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The base URL is joined by plain concatenation, so it must already end with a slash or
		// the path runs into the host part.
		string s = stBaseURL + "game/ChipChangeSpecialUnitExec.do";

		UnityEngine.WWWForm f = new UnityEngine.WWWForm();
		// Each int is sent as its ToString text, so a price of 300 is posted as the string "300".
		f.AddField("id", this.id.ToString());
		f.AddField("item_type", this.item_type.ToString());
		f.AddField("unit_id", this.unit_id.ToString());
		f.AddField("unit_num", this.unit_num.ToString());
		f.AddField("price", this.price.ToString());
		f.AddField("change_num", this.change_num.ToString());



		// The label passed in is the class name without its Request suffix; the request is flagged
		// sessionExist = true and aimed at SERVER_TYPE.SIM.
		return new ServerWebRequest(s, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameChipChangeSpecialUnitExec", funcs) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Matches the delegate signature, which carries no URL, by reading NetworkContext.baseURL
		// at the moment of the call.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		// A fresh response object is made on every call, so no response state is shared between
		// requests.
		return new GameChipChangeSpecialUnitExecResponse();
	}
}
