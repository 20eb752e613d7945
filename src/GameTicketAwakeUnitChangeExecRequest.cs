/*
 * Builds the awake unit ticket change exec request from two Int32 values. Create stores them
 * through the private constructor, which also registers the request and response factories on the
 * base. RequestFactory_Common posts both as form fields to the endpoint under the base URL that
 * RequestFactory supplies from NetworkContext.
 */
using System;
using UnityEngine;

public class GameTicketAwakeUnitChangeExecRequest : ServerWebRequestFunctions
{
	public Int32 id;
	public Int32 unit_id;

	private GameTicketAwakeUnitChangeExecRequest(
		Int32 id,
		Int32 unit_id
	)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.id = id;
		this.unit_id = unit_id;
	}

	/// <summary>
	/// The two Int32 parameters are positional, so passing them in the wrong order sends each value
	/// under the other's name.
	/// </summary>
	public static GameTicketAwakeUnitChangeExecRequest Create(
		Int32 id,
		Int32 unit_id
	)
	{
		return new GameTicketAwakeUnitChangeExecRequest(
			id,
			unit_id
		);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/TicketAwakeUnitChangeExec.do";
		WWWForm form = new WWWForm();
		// id is added first and unit_id second, both in decimal. For example, 5 and 120 post id=5
		// and unit_id=120.
		form.AddField("id", id.ToString());
		form.AddField("unit_id", unit_id.ToString());
		return new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameTicketAwakeUnitChangeExec", funcs) {
			sessionExist = true, ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameTicketAwakeUnitChangeExecResponse();
	}
}
