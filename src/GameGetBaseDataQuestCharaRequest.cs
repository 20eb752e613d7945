/*
 * Sends lang and platform numbers to the game server's GetBaseDataQuestChara endpoint. Create
 * passes them to the private constructor, which stores them and registers RequestFactory and
 * ResponseFactory as the inherited delegates. RequestFactory supplies NetworkContext.commonURL,
 * and RequestFactory_Common adds both values to a form and returns a ServerWebRequest with
 * SERVER_TYPE.SIM and sessionExist false.
 */
using UnityEngine;
public class GameGetBaseDataQuestCharaRequest : ServerWebRequestFunctions
{
	public int lang;

	public int platform;

	private GameGetBaseDataQuestCharaRequest(int lang, int platform)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;
		this.lang = lang;
		this.platform = platform;
	}

	public static GameGetBaseDataQuestCharaRequest Create(int lang, int platform)
	{
		return new GameGetBaseDataQuestCharaRequest(lang, platform);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/GetBaseDataQuestChara.do";
		WWWForm wwwform = new WWWForm();
		// lang 1 and platform 2 are sent as "1" and "2", in that field order.
		wwwform.AddField("lang", this.lang.ToString());
		wwwform.AddField("platform", this.platform.ToString());
		// sessionExist is false here, unlike the chat, emblem, event and gekitai requests shown
		// alongside it.
		return new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGetBaseDataQuestChara", funcs)
		{
			sessionExist = false,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Uses NetworkContext.commonURL instead of baseURL, though the server type stays SIM.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGetBaseDataQuestCharaResponse();
	}
}
