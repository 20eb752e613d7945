/*
 * Builds the call that assigns a part to a slot of a unit and pairs it with
 * GameUnitSetPartsExecResponse. Create stores two long ids and an int slot. RequestFactory_Common
 * reads them when the inherited request delegate runs, posts them in the order unit_uid,
 * parts_uid, slot, and marks the request as needing a session on the SIM server.
 */
using UnityEngine;

// Game/UnitSetPartsExec

// Request: fits the part partsUniqID (0 takes the slot's part off) into slot of the unit card
// uniqID. Built like GameUnitSetArenaPartsExecRequest.
public class GameUnitSetPartsExecRequest : ServerWebRequestFunctions
{
	public long unit_uid;
	public long parts_uid;
	public int slot;

	private GameUnitSetPartsExecRequest(long unit_uid, long parts_uid, int slot)
	{
		// Wrapping the method in an explicit delegate has the same effect as assigning
		// RequestFactory directly, which is how the response delegate below is set.
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = ResponseFactory;
		this.unit_uid = unit_uid;
		this.parts_uid = parts_uid;
		this.slot = slot;
	}

	public static GameUnitSetPartsExecRequest Create(long unit_uid, long parts_uid, int slot)
	{
		return (new GameUnitSetPartsExecRequest(unit_uid, parts_uid, slot));
	}

	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/UnitSetPartsExec.do";

		WWWForm form = new WWWForm();
		// The long ids are written in full, so an id of 5000000000, which is beyond int range,
		// posts as "5000000000".
		form.AddField("unit_uid", unit_uid.ToString());
		form.AddField("parts_uid", this.parts_uid.ToString());
		// slot is sent without any range check.
		form.AddField("slot", this.slot.ToString());

		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUnitSetPartsExec", funcs);
		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;
		return (req);
	}

	public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return (new GameUnitSetPartsExecResponse());
	}
}
