/*
 * Builds a session-bound form POST to game/UnitPartyRemove.do that carries a unit's uniq_id and a
 * party_type, and pairs it with a factory for the matching response type. The private constructor
 * stores both factories in the inherited delegates, so callers obtain an instance only through
 * Create. When the base class's consumer later invokes RequestFactory, it reads the base URL from
 * NetworkContext and passes it to RequestFactory_Common, which assembles the request.
 */
using UnityEngine;

public class GameUnitPartyRemoveRequest : ServerWebRequestFunctions
{		
	public long uniq_id;
	public int party_type;

	private GameUnitPartyRemoveRequest(long uniq_id, int party_type)
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;
 		this.uniq_id = uniq_id;
 		this.party_type = party_type;
	}

	static public GameUnitPartyRemoveRequest Create(long uniq_id, int party_type)
	{
		return new GameUnitPartyRemoveRequest(uniq_id, party_type);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// The path is appended with no separator added, so stBaseURL must already end with its
		// slash.
		string url = stBaseURL + "game/UnitPartyRemove.do";
		var form = new WWWForm();		
		// Both numbers are sent as decimal text form fields.
		form.AddField("uniq_id", uniq_id.ToString());
		form.AddField("party_type", party_type.ToString());
		// The request is flagged as needing an existing session and is routed to SERVER_TYPE.SIM.
		// Its string tag matches the __type set by GameUnitPartyRemoveResponse.
		return new ServerWebRequest(
			url,
			form,
			rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,	"GameUnitPartyRemove", funcs) {
				sessionExist = true,
				ServerType = SERVER_TYPE.SIM
		};
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs)
	{
		string base_url = NetworkContext.baseURL;
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, base_url );
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameUnitPartyRemoveResponse();
	}
}
