/*
 * Builds the MP spending call for one enemy and pairs it with GameUserConsumeMpResponse. The five
 * values passed to Create stay in public fields until RequestFactory_Common reads them. It turns
 * each into decimal text and posts them as enemy_type, uniq_id, pos_x, pos_y and party_id, with a
 * session required on the SIM server. No value is checked here.
 */
using UnityEngine;

/// <summary>
/// Builds the request that spends MP to fight one multi battle enemy (PVPConsumeConnector); the
/// enemy is named as in GameMultiBattleResultRequest.
/// </summary>
public class GameUserConsumeMpRequest : ServerWebRequestFunctions
{
	public int enemy_type;
	public long uniq_id;
	public int pos_x;
	public int pos_y;
	public int party_id;

	/// <summary>
	/// This constructor has no access modifier, so it is private, and Create is the only way to
	/// build one.
	/// </summary>
	GameUserConsumeMpRequest(int enemy_type, long uniq_id, int pos_x, int pos_y, int party_id)
		: base()
	{
		this.ReqFactoryDelegate = new ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;

		this.enemy_type = enemy_type;
		this.uniq_id = uniq_id;
		this.pos_x = pos_x;
		this.pos_y = pos_y;
		this.party_id = party_id;
	}

	/// <summary>
	/// Four of the five parameters are int, so swapping pos_x and pos_y, or party_id and
	/// enemy_type, still compiles and posts the wrong values.
	/// </summary>
	public static GameUserConsumeMpRequest Create(int enemy_type, long uniq_id, int pos_x, int pos_y, int party_id)
	{
		return new GameUserConsumeMpRequest(enemy_type, uniq_id, pos_x, pos_y, party_id);
	}

	/// <summary>
	/// Posts the enemy's fields to UserConsumeMp.do; a session is required and the request targets
	/// the SIM server.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/UserConsumeMp.do";
		WWWForm form = new WWWForm();
		form.AddField("enemy_type", enemy_type.ToString());
		// uniq_id is a long and is written out in full, never cut down to int.
		form.AddField("uniq_id", uniq_id.ToString());
		form.AddField("pos_x", pos_x.ToString());
		form.AddField("pos_y", pos_y.ToString());
		form.AddField("party_id", party_id.ToString());
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUserConsumeMp", funcs);
		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;
		return req;
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameUserConsumeMpResponse();
	}
}
