/*
 * Builds the server request for the arena parts strength exec endpoint from three integer values.
 * Create stores the values, and the constructor registers RequestFactory and ResponseFactory on
 * the base class delegates. RequestFactory later turns the stored fields into a form post against
 * NetworkContext.baseURL, and ResponseFactory supplies the matching response object.
 */
using System;
using UnityEngine;

public class GameArenaPartsStrengthExecRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Sent as form field "id". Because it is Int64, values beyond the Int32 range are posted in
	/// full.
	/// </summary>
	public Int64 id;
	public Int32 cp;
	public Int32 lv;

	private GameArenaPartsStrengthExecRequest(
		Int64 id,
		Int32 cp,
		Int32 lv
	)
	{
		// Registers this instance's factories on the base, so the request can be built later from
		// whatever the fields hold at that moment.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.id = id;
		this.cp = cp;
		this.lv = lv;
	}

	public static GameArenaPartsStrengthExecRequest Create(
		Int64 id,
		Int32 cp,
		Int32 lv
	)
	{
		return new GameArenaPartsStrengthExecRequest(
			id,
			cp,
			lv
		);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The path is appended with no separator, so a base ending in "/" gives
		// ".../game/ArenaPartsStrengthExec.do".
		string url = stBaseURL + "game/ArenaPartsStrengthExec.do";
		WWWForm form = new WWWForm();
		form.AddField("id", id.ToString());
		form.AddField("cp", cp.ToString());
		form.AddField("lv", lv.ToString());
		// The initializer sets sessionExist and ServerType on every request built here, and the
		// name string labels this call.
		return new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaPartsStrengthExec", funcs) {
			sessionExist = true, ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameArenaPartsStrengthExecResponse();
	}
}
