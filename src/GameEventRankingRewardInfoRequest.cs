/*
 * Sends an event type number to the game server's ranking reward info endpoint. Create calls the
 * private constructor, which stores event_type and registers RequestFactory and ResponseFactory as
 * the inherited delegates. RequestFactory passes NetworkContext.baseURL to RequestFactory_Common,
 * which appends the path, adds event_type to the form and returns a ServerWebRequest with
 * sessionExist true and SERVER_TYPE.SIM.
 */
using UnityEngine;
public class GameEventRankingRewardInfoRequest : ServerWebRequestFunctions
{
	public int event_type;

	private GameEventRankingRewardInfoRequest(int event_type)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;
		this.event_type = event_type;
	}

	public static GameEventRankingRewardInfoRequest Create(int event_type)
	{
		return new GameEventRankingRewardInfoRequest(event_type);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/EventRankingRewardInfo.do";
		WWWForm wwwform = new WWWForm();
		// Sent as decimal text, so an event_type of 2 becomes the field value "2".
		wwwform.AddField("event_type", this.event_type.ToString());
		return new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameEventRankingRewardInfo", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		// RespFactoryDelegate points at this method, so this is the response type paired with the
		// request.
		return new GameEventRankingRewardInfoResponse();
	}
}
