/*
 * Builds the POST request for game/ArenaMatchPlay.do from user_id, enemy_type and pt, and pairs it
 * with a GameArenaMatchPlayResponse. Create captures the three ints. RequestFactory_Common writes
 * them into the form when the base asks for the request through the delegate set in the
 * constructor.
 */
using UnityEngine;

public class GameArenaMatchPlayRequest : ServerWebRequestFunctions {
	public int user_id;
	public int enemy_type;
	public int pt;
	
	/// <summary>
	/// Registers this instance's RequestFactory and the static ResponseFactory, then keeps the
	/// three values for the form.
	/// </summary>
	private GameArenaMatchPlayRequest (int user_id, int enemy_type, int pt)
	{
		ReqFactoryDelegate	= new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate( this.RequestFactory );
		RespFactoryDelegate = ResponseFactory;
		this.user_id = user_id;
		this.enemy_type = enemy_type;
		this.pt = pt;
	}
	
	public static GameArenaMatchPlayRequest Create (int user_id, int enemy_type, int pt)
	{
		return new GameArenaMatchPlayRequest (user_id, enemy_type, pt);
	}

	/// <summary>
	/// Sends user_id, enemy_type and pt under the same field names as decimal strings. For example,
	/// pt 0 is posted as "0", not omitted. The request needs a session and uses the SIM server
	/// type.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs
		, string stBaseURL)
	{
		string stURL = stBaseURL + "game/ArenaMatchPlay.do";
		WWWForm oForm = new WWWForm();
		oForm.AddField("user_id", user_id.ToString());
		oForm.AddField("enemy_type", enemy_type.ToString());
		oForm.AddField("pt", pt.ToString());
			
		return new ServerWebRequest( stURL, oForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaMatchPlay", funcs )
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM,
		};
	}

	/// <summary>
	/// Provides NetworkContext.baseURL as read at the moment the request is made.
	/// </summary>
	public ServerWebRequest RequestFactory ( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs,
			NetworkContext.baseURL);
	}
	
	public static ServerWebResponse ResponseFactory ()
	{
		return new GameArenaMatchPlayResponse ();
	}
}
