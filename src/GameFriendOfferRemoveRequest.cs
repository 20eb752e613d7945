/*
 * Builds the request for game/FriendOfferRemove.do with a list of uid values, and supplies the
 * matching GameFriendOfferRemoveResponse. The constructor stores the array and registers
 * RequestFactory and ResponseFactory with the base class, so generic code can produce both.
 * RequestFactory_Common converts the array into repeated form fields when called through
 * RequestFactory with the shared base URL.
 */
using UnityEngine;
public class GameFriendOfferRemoveRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Same array instance the caller passed to Create; later changes to it show up in requests
	/// built afterwards.
	/// </summary>
	public int[] uid;
	private GameFriendOfferRemoveRequest(int[] uid)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.uid = uid;
	}
	public static GameFriendOfferRemoveRequest Create(int[] uid)
	{
		return new GameFriendOfferRemoveRequest(uid);
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/FriendOfferRemove.do";
		WWWForm form = new WWWForm();
		// With a null or empty array, the form stays empty and the request is still created.
		if (uid != null && uid.Length > 0)
		{	
			foreach (int val in uid)
			{
				form.AddField("uid", val.ToString());
			}
		}
		ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameFriendOfferRemove", funcs);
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
		return new GameFriendOfferRemoveResponse();
	}
}
