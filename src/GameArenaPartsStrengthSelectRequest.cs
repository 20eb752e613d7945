/*
 * Builds the arena parts strength select request, which carries one Int64 id. Create keeps the id,
 * and the constructor registers the request and response factories on the base. RequestFactory
 * then posts the id as the only form field to the endpoint under NetworkContext.baseURL, with
 * sessionExist set to true.
 */
using System;
using UnityEngine;

public class GameArenaPartsStrengthSelectRequest : ServerWebRequestFunctions
{
	public Int64 id;

	private GameArenaPartsStrengthSelectRequest(
		Int64 id
	)
	{
		// Both factories are wired before the id is stored. Neither reads the field until
		// RequestFactory is invoked.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.id = id;
	}

	public static GameArenaPartsStrengthSelectRequest Create(
		Int64 id
	)
	{
		return new GameArenaPartsStrengthSelectRequest(
			id
		);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/ArenaPartsStrengthSelect.do";
		WWWForm form = new WWWForm();
		form.AddField("id", id.ToString());
		return new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaPartsStrengthSelect", funcs) {
			sessionExist = true, ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	/// <summary>
	/// This method is static, so the constructor can assign it without an instance. It returns a
	/// new response object on every call, typed as the base ServerWebResponse.
	/// </summary>
	public static ServerWebResponse ResponseFactory()
	{
		return new GameArenaPartsStrengthSelectResponse();
	}
}
