/*
 * Builds the request for game/FriendRelease.do carrying a single user id, and supplies the
 * matching GameFriendReleaseResponse. Create stores the id, and the constructor registers both
 * factories with the base class. RequestFactory_Common writes the id into the form when the
 * request is built from NetworkContext.baseURL.
 */
using UnityEngine;
public class GameFriendReleaseRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// A plain int, so the value is fixed at Create time and zero is a valid value to send.
	/// </summary>
	public int user_id;
	private GameFriendReleaseRequest(int user_id)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.user_id = user_id;
	}
	public static GameFriendReleaseRequest Create(int user_id)
	{
		return new GameFriendReleaseRequest(user_id);
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/FriendRelease.do";
		WWWForm form = new WWWForm();
		// Always sent, unlike the array-based requests: Create(0) sends user_id "0", and
		// Create(-7) sends "-7".
		form.AddField("user_id", user_id.ToString());
		ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameFriendRelease", funcs);
		{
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
		return new GameFriendReleaseResponse();
	}
}
