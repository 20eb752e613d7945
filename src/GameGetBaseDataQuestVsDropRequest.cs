/*
 * Sends lang and platform numbers to the game server's GetBaseDataQuestVsDrop endpoint. The
 * private constructor, reached through Create, stores them and registers RequestFactory and
 * ResponseFactory in the inherited delegate fields. RequestFactory supplies
 * NetworkContext.commonURL, and RequestFactory_Common adds both values to a form and returns a
 * ServerWebRequest with SERVER_TYPE.SIM and sessionExist false.
 */
using UnityEngine;
public class GameGetBaseDataQuestVsDropRequest : ServerWebRequestFunctions
{
	public int lang;

	public int platform;

	private GameGetBaseDataQuestVsDropRequest(int lang, int platform)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;
		this.lang = lang;
		this.platform = platform;
	}

	public static GameGetBaseDataQuestVsDropRequest Create(int lang, int platform)
	{
		return new GameGetBaseDataQuestVsDropRequest(lang, platform);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/GetBaseDataQuestVsDrop.do";
		WWWForm wwwform = new WWWForm();
		// lang 3 and platform 1 are sent as "3" and "1"; no range check is made.
		wwwform.AddField("lang", this.lang.ToString());
		wwwform.AddField("platform", this.platform.ToString());
		// sessionExist is false, as in the other two GetBaseData requests and unlike the rest
		// shown here.
		return new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGetBaseDataQuestVsDrop", funcs)
		{
			sessionExist = false,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// The base is NetworkContext.commonURL, not baseURL, while the server type stays SIM.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGetBaseDataQuestVsDropResponse();
	}
}
