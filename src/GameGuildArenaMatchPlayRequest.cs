/*
 * Builds the POST request for the guild arena match-play endpoint, carrying a user_id and a pt
 * value. Callers go through Create, and the constructor binds RequestFactory to this instance and
 * ResponseFactory to the static response maker. When the base class runs the request delegate, the
 * two ints become form fields on a ServerWebRequest for NetworkContext.baseURL.
 */
using UnityEngine;

public class GameGuildArenaMatchPlayRequest : ServerWebRequestFunctions
{
	public int user_id;

	/// <summary>
	/// Formatted with ToString like user_id; no bounds are applied, so zero or negative values are
	/// posted as written.
	/// </summary>
	public int pt;

	private GameGuildArenaMatchPlayRequest(int user_id, int pt)
	{
		// Instance-bound delegate: the field values at build time, not at Create time, go into the
		// form.
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildArenaMatchPlayRequest.ResponseFactory);
		this.user_id = user_id;
		this.pt = pt;
	}

	public static GameGuildArenaMatchPlayRequest Create(int user_id, int pt)
	{
		return new GameGuildArenaMatchPlayRequest(user_id, pt);
	}

	public ServerWebRequest RequestFactory_Common(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/GuildArenaMatchPlay.do";
		WWWForm requestForm = new WWWForm();
		requestForm.AddField("user_id", this.user_id.ToString());
		requestForm.AddField("pt", this.pt.ToString());
		// sessionExist is true and ServerType is SERVER_TYPE.SIM, matching every other request in
		// this set.
		return new ServerWebRequest(url, requestForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildArenaMatchPlay", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		// Pairs this request with GameGuildArenaMatchPlayResponse, which the base class gets
		// through RespFactoryDelegate.
		return new GameGuildArenaMatchPlayResponse();
	}
}
