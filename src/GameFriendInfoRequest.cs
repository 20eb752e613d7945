/*
 * Builds the server request that fetches game friend information for one uid. Create is the only
 * way to build it, and the constructor registers the request and response factories with the base
 * class. The request posts the uid as a form field to the game/FriendInfo.do path under a base
 * URL. It is marked as needing a session and aimed at the SIM server. Replies are parsed into a
 * GameFriendInfoResponse.
 */
using UnityEngine;

public class GameFriendInfoRequest : ServerWebRequestFunctions
{
	public int uid;

	private GameFriendInfoRequest( int uid )
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate( RequestFactory );
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate( ResponseFactory );
		this.uid = uid;
	}

	public static GameFriendInfoRequest Create( int uid )
	{
		return new GameFriendInfoRequest( uid );
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL )
	{
		// The path is appended directly, so stBaseURL must already end with a separator.
		string url = stBaseURL + "game/FriendInfo.do";
		WWWForm form = new WWWForm();
		form.AddField( "uid", uid.ToString() );

		ServerWebRequest r =
			new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameFriendInfo", funcs );
		r.sessionExist = true;
		r.ServerType = SERVER_TYPE.SIM;
		return r;
	}

	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs )
	{
		// Uses the global base URL from NetworkContext; RequestFactory_Common takes any base URL.
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL );
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameFriendInfoResponse();
	}
}
