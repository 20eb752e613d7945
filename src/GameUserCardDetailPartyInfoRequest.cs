/*
 * Builds a session-bound form POST to game/UserCardDetailPartyInfo.do that sends only a card's
 * uniq_id, and pairs it with a factory for GameUserCardDetailPartyInfoResponse. Create is the only
 * way in, because the constructor is private and wires both inherited delegates. RequestFactory
 * takes the base URL from NetworkContext and defers to RequestFactory_Common, so tests or callers
 * can pass another base URL directly.
 */
using UnityEngine;

public class GameUserCardDetailPartyInfoRequest : ServerWebRequestFunctions
{		
	public long uniq_id;

	private GameUserCardDetailPartyInfoRequest(long uniq_id)
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;
 		this.uniq_id = uniq_id;
	}

	static public GameUserCardDetailPartyInfoRequest Create(long uniq_id)
	{
		return new GameUserCardDetailPartyInfoRequest(uniq_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// The path is joined to stBaseURL as is, so the base must end with a slash.
		string url = stBaseURL + "game/UserCardDetailPartyInfo.do";
		var form = new WWWForm();		
		form.AddField("uniq_id", uniq_id.ToString());
		// The request needs an existing session and goes to SERVER_TYPE.SIM. The tag string equals
		// the response's __type.
		return new ServerWebRequest(
			url,
			form,
			rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,	"GameUserCardDetailPartyInfo", funcs) {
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
		return new GameUserCardDetailPartyInfoResponse();
	}
}
