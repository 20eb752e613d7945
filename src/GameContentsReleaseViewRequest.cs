/*
 * Builds the contents release view request for one Int32 id. The constructor stores the id and
 * registers the factories on the base. RequestFactory_Common later writes the id as the only form
 * field and posts it to the endpoint, and RequestFactory supplies the base URL from
 * NetworkContext.
 */
using System;
using UnityEngine;

public class GameContentsReleaseViewRequest : ServerWebRequestFunctions
{
	public Int32 id;

	private GameContentsReleaseViewRequest(
		Int32 id
	)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.id = id;
	}

	public static GameContentsReleaseViewRequest Create(
		Int32 id
	)
	{
		return new GameContentsReleaseViewRequest(
			id
		);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The path is joined directly to the base, so a base ending in "/" gives
		// ".../game/ContentsReleaseView.do".
		string url = stBaseURL + "game/ContentsReleaseView.do";
		WWWForm form = new WWWForm();
		// id is a public field, so the value posted is the one held when the request is built,
		// which may differ from the one passed to Create.
		form.AddField("id", id.ToString());
		return new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameContentsReleaseView", funcs) {
			sessionExist = true, ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameContentsReleaseViewResponse();
	}
}
