/*
 * Builds the premium free request for a single Int64 offer id. The constructor stores the id and
 * registers the request and response factories on the base. RequestFactory_Common posts the id as
 * the only form field to the endpoint under the base URL passed in by RequestFactory.
 */
using System;
using UnityEngine;

public class GamePremiumFreeRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Because offer_id is Int64, a value such as 9000000000, which exceeds the Int32 range, is
	/// posted in full as "9000000000".
	/// </summary>
	public Int64 offer_id;

	private GamePremiumFreeRequest(
		Int64 offer_id
	)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.offer_id = offer_id;
	}

	public static GamePremiumFreeRequest Create(
		Int64 offer_id
	)
	{
		return new GamePremiumFreeRequest(
			offer_id
		);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/PremiumFree.do";
		WWWForm form = new WWWForm();
		// The field name "offer_id" matches the member name, and the value is written in decimal.
		form.AddField("offer_id", offer_id.ToString());
		return new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GamePremiumFree", funcs) {
			sessionExist = true, ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GamePremiumFreeResponse();
	}
}
