/*
 * Builds the request for game/FriendOfferAccept.do carrying a list of uid values, and supplies the
 * matching GameFriendOfferAcceptResponse. Create stores the array, and the constructor registers
 * both factories with the base class delegates. When RequestFactory runs, it passes
 * NetworkContext.baseURL to RequestFactory_Common, which writes one form field per stored uid.
 */
using UnityEngine;
public class GameFriendOfferAcceptRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Refers to the caller's array, not a copy, so its contents are read only when the request is
	/// built.
	/// </summary>
	public int[] uid;
	private GameFriendOfferAcceptRequest(int[] uid)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.uid = uid;
	}
	public static GameFriendOfferAcceptRequest Create(int[] uid)
	{
		return new GameFriendOfferAcceptRequest(uid);
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/FriendOfferAccept.do";
		WWWForm form = new WWWForm();
		// Null or zero-length input sends the request with no uid field.
		if (uid != null && uid.Length > 0)
		{	
			foreach (int val in uid)
			{
				form.AddField("uid", val.ToString());
			}
		}
		ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameFriendOfferAccept", funcs);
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
		return new GameFriendOfferAcceptResponse();
	}
}
