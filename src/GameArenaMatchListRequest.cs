/*
 * Builds the POST request for game/ArenaMatchList.do carrying re and re_cp, and pairs it with a
 * GameArenaMatchListResponse. The constructor hands both factories to the
 * ServerWebRequestFunctions base. The form is filled from the stored fields only when
 * RequestFactory runs.
 */
using UnityEngine;

public class GameArenaMatchListRequest : ServerWebRequestFunctions {
	public int re;
	public int re_cp;
	
	/// <summary>
	/// Private constructor: registers the request and response factories, then stores re and re_cp.
	/// </summary>
	private GameArenaMatchListRequest (int re, int re_cp)
	{
		ReqFactoryDelegate	= new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate( this.RequestFactory );
		RespFactoryDelegate = ResponseFactory;
		this.re = re;
		this.re_cp = re_cp;
	}
	
	public static GameArenaMatchListRequest Create (int re, int re_cp)
	{
		return new GameArenaMatchListRequest (re, re_cp);
	}

	/// <summary>
	/// Posts re and re_cp under those exact field names, as decimal strings. The request needs a
	/// session and goes to the SIM server type, like the other arena requests.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs
		, string stBaseURL)
	{
		string stURL = stBaseURL + "game/ArenaMatchList.do";
		WWWForm oForm = new WWWForm();
		oForm.AddField("re", re.ToString());
		oForm.AddField("re_cp", re_cp.ToString());
			
		return new ServerWebRequest( stURL, oForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaMatchList", funcs )
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM,
		};
	}

	/// <summary>
	/// Uses NetworkContext.baseURL as the URL prefix.
	/// </summary>
	public ServerWebRequest RequestFactory ( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs,
			NetworkContext.baseURL);
	}
	
	public static ServerWebResponse ResponseFactory ()
	{
		return new GameArenaMatchListResponse ();
	}
}
