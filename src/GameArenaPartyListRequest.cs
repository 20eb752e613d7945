/*
 * Builds the POST request for game/ArenaPartyList.do from type, user_id and enemy_type, and pairs
 * it with a GameArenaPartyListResponse. The constructor registers both factories with the base.
 * The stored values are written into the form only when the request delegate runs, which the base
 * triggers.
 */
using UnityEngine;

public class GameArenaPartyListRequest : ServerWebRequestFunctions {
	public int type;
	public int user_id;
	public int enemy_type;
	
	/// <summary>
	/// Registers the request and response factories, then keeps the three arguments for the form.
	/// </summary>
	private GameArenaPartyListRequest (int type, int user_id, int enemy_type)
	{
		ReqFactoryDelegate	= new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate( this.RequestFactory );
		RespFactoryDelegate = ResponseFactory;
		this.type = type;
		this.user_id = user_id;
		this.enemy_type = enemy_type;
	}
	
	/// <summary>
	/// The order here is type, user_id, enemy_type, unlike GameArenaMatchPlayRequest.Create, which
	/// starts with user_id. Callers must follow this signature.
	/// </summary>
	public static GameArenaPartyListRequest Create (int type, int user_id, int enemy_type)
	{
		return new GameArenaPartyListRequest (type, user_id, enemy_type);
	}

	/// <summary>
	/// Each field goes out as a decimal string in the order type, user_id, enemy_type. For example,
	/// user_id 1234 is posted as "1234". The request requires a session and is routed to SIM.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs
		, string stBaseURL)
	{
		string stURL = stBaseURL + "game/ArenaPartyList.do";
		WWWForm oForm = new WWWForm();
		oForm.AddField("type", type.ToString());
		oForm.AddField("user_id", user_id.ToString());
		oForm.AddField("enemy_type", enemy_type.ToString());
			
		return new ServerWebRequest( stURL, oForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaPartyList", funcs )
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM,
		};
	}

	/// <summary>
	/// Passes NetworkContext.baseURL to the common builder.
	/// </summary>
	public ServerWebRequest RequestFactory ( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs,
			NetworkContext.baseURL);
	}
	
	public static ServerWebResponse ResponseFactory ()
	{
		return new GameArenaPartyListResponse ();
	}
}
