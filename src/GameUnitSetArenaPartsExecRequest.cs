/*
 * Request object for the game/UnitSetArenaPartsExec.do call, carrying a unit id, a parts id, an
 * equip value and a slot. Instances come only from Create, since the constructor is private. The
 * constructor registers RequestFactory and ResponseFactory as the base class's delegates.
 * RequestFactory passes NetworkContext.baseURL to RequestFactory_Common, which posts the four
 * values as form fields on a session-bound request of the SIM server type. ResponseFactory
 * supplies the empty response object that gets filled.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Serialization;

// Game/UnitSetArenaPartsExec

// Request
public class GameUnitSetArenaPartsExecRequest : ServerWebRequestFunctions
{
	public long unit_uid;
	public long parts_uid;
	public int equip;
	public int slot;

	private GameUnitSetArenaPartsExecRequest(long unit_uid, long parts_uid, int equip, int slot)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = ResponseFactory;
		this.unit_uid = unit_uid;
		this.parts_uid = parts_uid;
		this.equip = equip;
		this.slot = slot;
	}

	public static GameUnitSetArenaPartsExecRequest Create(long unit_uid, long parts_uid, int equip, int slot)
	{
		return (new GameUnitSetArenaPartsExecRequest(unit_uid, parts_uid, equip, slot));
	}

	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The path is appended directly to the base URL string; no separator is added.
		string url = stBaseURL + "game/UnitSetArenaPartsExec.do";

		WWWForm form = new WWWForm();
		// All four values are sent in their decimal string form.
		form.AddField("unit_uid", unit_uid.ToString());
		form.AddField("parts_uid", this.parts_uid.ToString());
		form.AddField("equip", this.equip.ToString());
		form.AddField("slot", this.slot.ToString());

		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUnitSetArenaPartsExec", funcs);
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
		return (new GameUnitSetArenaPartsExecResponse());
	}
}
