/*
 * Builds the POST request for game/ArenaLog.do from type, offset and cnt, and pairs it with a
 * GameArenaLogResponse. The values are captured at Create and copied into the form only when the
 * base calls RequestFactory. Changes to the public fields before that point therefore end up in
 * the request.
 */
using UnityEngine;

public class GameArenaLogRequest : ServerWebRequestFunctions {
	public int type;
	public int offset;
	public int cnt;
	
	/// <summary>
	/// Wires both factory delegates into the base, then keeps the three arguments for use when the
	/// form is built.
	/// </summary>
	private GameArenaLogRequest (int type, int offset, int cnt)
	{
		ReqFactoryDelegate	= new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate( this.RequestFactory );
		RespFactoryDelegate = ResponseFactory;
		this.type = type;
		this.offset = offset;
		this.cnt = cnt;
	}
	
	public static GameArenaLogRequest Create (int type, int offset, int cnt)
	{
		return new GameArenaLogRequest (type, offset, cnt);
	}

	/// <summary>
	/// Adds the fields in the order type, offset, cnt, each through ToString. For example, offset
	/// 20 and cnt 10 are posted as "20" and "10". No range is checked here, so a negative value
	/// goes out as typed.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs
		, string stBaseURL)
	{
		string stURL = stBaseURL + "game/ArenaLog.do";
		WWWForm oForm = new WWWForm();
		oForm.AddField("type", type.ToString());
		oForm.AddField("offset", offset.ToString());
		oForm.AddField("cnt", cnt.ToString());
			
		return new ServerWebRequest( stURL, oForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaLog", funcs )
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM,
		};
	}

	/// <summary>
	/// Passes the current NetworkContext.baseURL to the common builder.
	/// </summary>
	public ServerWebRequest RequestFactory ( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs,
			NetworkContext.baseURL);
	}
	
	public static ServerWebResponse ResponseFactory ()
	{
		return new GameArenaLogResponse ();
	}
}
