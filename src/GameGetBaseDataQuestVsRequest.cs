/*
 * Sends lang and platform numbers to the game server's GetBaseDataQuestVs endpoint. Create passes
 * them to the private constructor, which stores them and registers RequestFactory and
 * ResponseFactory as the inherited delegates. RequestFactory supplies NetworkContext.commonURL,
 * and RequestFactory_Common appends the path, adds both values to a form and returns a
 * ServerWebRequest with SERVER_TYPE.SIM and sessionExist false.
 */
using UnityEngine;
public class GameGetBaseDataQuestVsRequest : ServerWebRequestFunctions
{
	public int lang;

	public int platform;

	private GameGetBaseDataQuestVsRequest(int lang, int platform)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;
		this.lang = lang;
		this.platform = platform;
	}

	public static GameGetBaseDataQuestVsRequest Create(int lang, int platform)
	{
		return new GameGetBaseDataQuestVsRequest(lang, platform);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/GetBaseDataQuestVs.do";
		WWWForm wwwform = new WWWForm();
		// lang 0 and platform 2 are sent as "0" and "2", in that field order.
		wwwform.AddField("lang", this.lang.ToString());
		wwwform.AddField("platform", this.platform.ToString());
		// sessionExist is false, matching the other GetBaseData requests.
		return new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGetBaseDataQuestVs", funcs)
		{
			sessionExist = false,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// commonURL is passed here rather than baseURL, while RequestFactory_Common still sets
		// SERVER_TYPE.SIM.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGetBaseDataQuestVsResponse();
	}
}
