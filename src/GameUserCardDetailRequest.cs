/*
 * Builds a session-bound form POST to game/UserCardDetail.do that asks for one card, identified by
 * an int user_id and a long uniq_id, and pairs it with a factory for GameUserCardDetailResponse.
 * The private constructor registers RequestFactory and ResponseFactory in the inherited delegates,
 * so instances come only from Create. RequestFactory supplies NetworkContext.baseURL to
 * RequestFactory_Common, which builds the form and the request object.
 */
using UnityEngine;

public class GameUserCardDetailRequest : ServerWebRequestFunctions
{		
	public int user_id;
	public long uniq_id;

	private GameUserCardDetailRequest(int user_id, long uniq_id)
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;
 		this.user_id = user_id;
 		this.uniq_id = uniq_id;
	}

	static public GameUserCardDetailRequest Create(int user_id, long uniq_id)
	{
		return new GameUserCardDetailRequest(user_id, uniq_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// The path is appended with no separator, so stBaseURL must end in a slash.
		string url = stBaseURL + "game/UserCardDetail.do";
		var form = new WWWForm();		
		// Both ids are sent as decimal text form fields, user_id first.
		form.AddField("user_id", user_id.ToString());
		form.AddField("uniq_id", uniq_id.ToString());
		// The request is session-bound and goes to SERVER_TYPE.SIM. The tag matches the response's
		// __type.
		return new ServerWebRequest(
			url,
			form,
			rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,	"GameUserCardDetail", funcs) {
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
		return new GameUserCardDetailResponse();
	}
}
