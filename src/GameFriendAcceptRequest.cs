/*
 * Builds the request for game/FriendAccept.do with a list of user ids, and supplies the matching
 * GameFriendAcceptResponse. Create stores the array, and the constructor hooks RequestFactory and
 * ResponseFactory into the base class delegates. RequestFactory_Common turns the stored ids into
 * form fields only when the request is built against the shared base URL.
 */
using UnityEngine;
public class GameFriendAcceptRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Holds the caller's array itself rather than a copy, so edits made before the request is
	/// built are what get sent.
	/// </summary>
	public int[] user_id;
	private GameFriendAcceptRequest(int[] user_id)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.user_id = user_id;
	}
	public static GameFriendAcceptRequest Create(int[] user_id)
	{
		return new GameFriendAcceptRequest(user_id);
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/FriendAccept.do";
		WWWForm form = new WWWForm();
		// A null or empty array still produces a request, just with no user_id field.
		if (user_id != null && user_id.Length > 0)
		{	
			foreach (int val in user_id)
			{
				form.AddField("user_id", val.ToString());
			}
		}
		ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameFriendAccept", funcs);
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
		return new GameFriendAcceptResponse();
	}
}
