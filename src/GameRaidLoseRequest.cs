/*
 * Builds the server call that reports a lost raid battle, posting the boss ID and the damage dealt
 * as form fields. The private constructor, reached through Create, wires RequestFactory and
 * ResponseFactory into the base class's delegates. The web-access layer can then build the request
 * and create a GameRaidLoseResponse for the reply.
 */
using UnityEngine;

public class GameRaidLoseRequest : ServerWebRequestFunctions
{
	public long bid;

	public int damage;

	private GameRaidLoseRequest(long bid, int damage)
	{
		// These delegates are the only link the base class has to this request's URL, form fields
		// and response type.
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameRaidLoseRequest.ResponseFactory);
		this.bid = bid;
		this.damage = damage;
	}

	public static GameRaidLoseRequest Create(long bid, int damage)
	{
		return new GameRaidLoseRequest(bid, damage);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The endpoint path is concatenated directly onto the given base URL with no separator
		// added.
		string text = stBaseURL + "game/RaidLose.do";
		WWWForm wWWForm = new WWWForm();
		// Both values are sent as decimal strings.
		wWWForm.AddField("bid", this.bid.ToString());
		wWWForm.AddField("damage", this.damage.ToString());
		return new ServerWebRequest(text, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameRaidLose", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Reads NetworkContext.baseURL when the request is built, so a later change to the base
		// URL takes effect here.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		// Creates a new, empty response object for each call.
		return new GameRaidLoseResponse();
	}
}
