/*
 * Builds the parameterless request for game/UserHelpRaidCallFriend.do and supplies a
 * GameUserHelpRaidCallFriendResponse for the reply. The constructor ties RequestFactory and
 * ResponseFactory to the base class delegates, so both can be reached through the base type.
 * RequestFactory fills in NetworkContext.baseURL and hands off to RequestFactory_Common.
 */
using UnityEngine;
public class GameUserHelpRaidCallFriendRequest : ServerWebRequestFunctions
{
	private GameUserHelpRaidCallFriendRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}
	public static GameUserHelpRaidCallFriendRequest Create()
	{
		return new GameUserHelpRaidCallFriendRequest();
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// A base of "x/" gives "x/game/UserHelpRaidCallFriend.do", and no slash is inserted.
		string url = stBaseURL + "game/UserHelpRaidCallFriend.do";
		WWWForm form = new WWWForm();
		ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUserHelpRaidCallFriend", funcs);
		{
			// Both flags are set before the request is returned, matching the other request
			// builders.
			request.sessionExist = true;
			request.ServerType = SERVER_TYPE.SIM;
		}
		return request;
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		return new GameUserHelpRaidCallFriendResponse();
	}
}
