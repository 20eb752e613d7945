/// <summary>
/// Builds the form POST that asks the SIM server what stat bonuses a given set of parts would give
/// a unit, and supplies the response object that parses the reply. The constructor hooks
/// RequestFactory and ResponseFactory into the base delegates. Callers use Create and hand the
/// object to the request pipeline, which calls RequestFactory to get the ServerWebRequest.
/// </summary>
public class GameUnitSetArenaPartsSelectRequest : ServerWebRequestFunctions
{
	public long unit_uid;

	public long[] parts_uid;
	

	private GameUnitSetArenaPartsSelectRequest(long unit_uid, long[] parts_uid)
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;
		this.unit_uid = unit_uid;
		this.parts_uid = parts_uid;
	}

	public static GameUnitSetArenaPartsSelectRequest Create(long unit_uid, long[] parts_uid)
	{
		return new GameUnitSetArenaPartsSelectRequest(unit_uid, parts_uid);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/UnitSetArenaPartsSelect.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm ();
		form.AddField("unit_uid", unit_uid.ToString());
		// Each uid is added under the same field name, so the server receives parts_uid once per
		// part. A null or empty array sends only unit_uid.
		if(parts_uid != null && parts_uid.Length > 0)
		{
			foreach(var p in parts_uid)
			{
				form.AddField("parts_uid", p.ToString());
			}
		}
		
		return new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUnitSetArenaPartsSelect", funcs) { sessionExist=true, ServerType = SERVER_TYPE.SIM };
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Ties the shared builder to the current base URL from NetworkContext.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory ()
	{
		return new GameUnitSetArenaPartsSelectResponse();
	}
}
