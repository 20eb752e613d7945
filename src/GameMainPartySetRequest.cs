/*
 * Sends a party number to game/MainPartySet.do. The private constructor registers RequestFactory
 * and ResponseFactory as delegates and stores the number. When RequestFactory is called,
 * RequestFactory_Common posts it as the "party" field with sessionExist set and ServerType SIM.
 */
using UnityEngine;

public class GameMainPartySetRequest : ServerWebRequestFunctions
{
	public int party; //!<登録するパーティ番号

	/// <summary>
	/// Stores the party number as given; no range check is done here.
	/// </summary>
	private GameMainPartySetRequest(int party)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;

		this.party = party;
	}
	public static GameMainPartySetRequest Create(int party)
	{
		return new GameMainPartySetRequest(party);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/MainPartySet.do";

		WWWForm f = new WWWForm();
		// The int is formatted as decimal text; for example, party 2 is posted as "2".
		f.AddField("party", this.party.ToString());

		return new ServerWebRequest(url, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameMainPartySet", funcs)
			{
				sessionExist = true,
				ServerType = SERVER_TYPE.SIM
			};
   }

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Passes NetworkContext.baseURL so the path joins onto the configured base.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameMainPartySetResponse();
	}
}
